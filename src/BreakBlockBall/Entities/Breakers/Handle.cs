/*
 * Child of the breaker that owns a snapshot rig and an explosion effect. Initialize finds the
 * snapshot camera and four text objects by child name, hides them, then loads the explosion effect
 * prefab under this object. The breaker writes the latest max speed into the speed text on each
 * collision, and CaptureSnapshotCamera shows the rig only around SnapshotSystem.CaptureSnapshot,
 * so those objects appear in the capture but stay hidden otherwise.
 */
using BreakBlockBall.Entities.Resources;
using CasualGames.Entities;
using CasualGames.Systems;
using CasualGames.Systems.Utilities;
using TMPro;
using UnityEngine;

namespace BreakBlockBall.Entities.Breakers
{
    public class Handle : BaseEntity
    {
        private Camera snapshotCamera;
        private TextMeshPro snapshotSpeedText;
        private TextMeshPro snapshotTitleText;
        private TextMeshPro snapshotKphText;
        private TextMeshPro snapshotGameTitleText;
        private ExplosionEffect explosionEffect;

        /// <summary>
        /// Must run before UpdateSnapshotInfo or the show and hide methods, which use the found
        /// components without null checks.
        /// </summary>
        public override void Initialize()
        {
            snapshotCamera = EntitySystem.FindComponent<Camera>(this, "SnapshotCamera");
            snapshotSpeedText = EntitySystem.FindComponent<TextMeshPro>(this, "SnapshotSpeedText");
            snapshotTitleText = EntitySystem.FindComponent<TextMeshPro>(this, "SnapshotTitleText");
            snapshotKphText = EntitySystem.FindComponent<TextMeshPro>(this, "SnapshotKphText");
            snapshotGameTitleText = EntitySystem.FindComponent<TextMeshPro>(this, "SnapshotGameTitleText");
            HideSnapshotObject();
            explosionEffect =
                EntitySystem.LoadComponent<ExplosionEffect>(this, "Breakers/Prefabs/ExplosionBallEffect",
                    gameObject.transform);
            explosionEffect.Initialize();
        }

        /// <summary>
        /// The null checks make effect calls before Initialize do nothing.
        /// </summary>
        public void StartEffect()
        {
            if (explosionEffect != null)
            {
                explosionEffect.Play();
            }
        }

        public void StopEffect()
        {
            if (explosionEffect != null)
            {
                explosionEffect.Stop();
            }
        }

        public void UpdateSnapshotInfo(float maxSpeed)
        {
            // Two decimals, rounded: 123.456 is shown as 123.46.
            snapshotSpeedText.text = $"{maxSpeed:F2}";
        }

        public void CaptureSnapshotCamera()
        {
            // Show, capture and hide happen in one call, so the rig is visible only during the
            // capture.
            ShowSnapshotObject();
            SnapshotSystem.CaptureSnapshot(this, snapshotCamera);
            HideSnapshotObject();
        }

        private void ShowSnapshotObject()
        {
            snapshotSpeedText.gameObject.SetActive(true);
            snapshotTitleText.gameObject.SetActive(true);
            snapshotKphText.gameObject.SetActive(true);
            snapshotGameTitleText.gameObject.SetActive(true);
            snapshotCamera.gameObject.SetActive(true);
        }

        private void HideSnapshotObject()
        {
            // The camera goes off first here and on last in ShowSnapshotObject, so it is active
            // only while all four texts are active.
            snapshotCamera.gameObject.SetActive(false);
            snapshotSpeedText.gameObject.SetActive(false);
            snapshotTitleText.gameObject.SetActive(false);
            snapshotKphText.gameObject.SetActive(false);
            snapshotGameTitleText.gameObject.SetActive(false);
        }
    }
}
