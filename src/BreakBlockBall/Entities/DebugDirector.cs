/*
 * Debug overlay that shows a frames-per-second reading on a log panel. Start finds, initializes
 * and shows the panel; each Update accumulates frame timing and rewrites the panel with the latest
 * figure. The figure changes only when the accumulated Time.deltaTime passes UPDATE_INTERVAL.
 */
using BreakBlockBall.Entities.UI;
using BreakBlockBall.Entities.Directors;
using CasualGames.Entities;
using CasualGames.Entities.UI;
using CasualGames.Systems;
using CasualGames.Systems.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace BreakBlockBall.Entities
{
    public class DebugDirector : BaseEntity
    {
        /// <summary>
        /// Seconds of Time.deltaTime between fps recalculations.
        /// </summary>
        private const float UPDATE_INTERVAL = 1.0f;

        private int frames;
        private float accum;
        private float timeleft;
        private float fps;

        private DebugLogPanel debugLogPanel;

        #region MonoBehaviour Methods

        private void Start()
        {
            Initialize();
        }

        private void Update()
        {
            UpdateDebugPanel();
        }

        #endregion

        #region BaseEntity Methods

        public override void Initialize()
        {
            debugLogPanel = EntitySystem.FindComponent<DebugLogPanel>(this, "Canvas/DebugLogPanel");
            debugLogPanel.Initialize();
            debugLogPanel.Show();
        }

        #endregion

        private void UpdateDebugPanel()
        {
            UpdateDebugPanel(string.Empty);
        }

        private void UpdateDebugPanel(string appendMessages)
        {
            CalculateFps();
            var logMessages = CreateBaseLogMessages();
            debugLogPanel.UpdatePanel(logMessages, appendMessages);
        }

        /// <summary>
        /// Averages the per-frame rate timeScale/deltaTime until timeleft runs out. With timeScale
        /// 1 and 0.02 s frames each adds 50; after 50 frames timeleft hits zero and fps = 2500 / 50
        /// = 50. timeleft starts at 0, so the very first frame publishes its own rate at once.
        /// </summary>
        private void CalculateFps()
        {
            timeleft -= Time.deltaTime;
            accum += Time.timeScale / Time.deltaTime;
            ++frames;

            if (0.0f < timeleft)
            {
                return;
            }

            // update fps
            fps = accum / frames;
            timeleft = UPDATE_INTERVAL;
            accum = 0.0f;
            frames = 0;
        }

        private string CreateBaseLogMessages()
        {
            // fps is a float printed with default formatting, so it can show many decimals.
            return $"FPS: {fps}";
        }
    }
}
