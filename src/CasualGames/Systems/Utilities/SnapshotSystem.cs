/*
 * Captures what a camera sees as a PNG under persistentDataPath. The camera renders into a
 * temporary render texture, its pixels are copied into a readable texture, and both textures are
 * released once the file is written.
 */
using System.IO;
using UnityEngine;

namespace CasualGames.Systems.Utilities
{
	public static class SnapshotSystem
	{
		public const string SNAPSHOT_FILE_NAME = "snapshot.png";

		/// <summary>
		/// Renders the camera into a texture and writes it as a PNG under persistentDataPath.
		/// </summary>
		public static void CaptureSnapshot(this IEntity entity, Camera camera)
		{
			var width = camera.pixelWidth;
			var height = camera.pixelHeight;
			var renderTexture = new RenderTexture(width, height, 24);
			camera.targetTexture = renderTexture;
			camera.Render();

			// ReadPixels copies from the active render texture, so this must be set before the
			// read and cleared afterwards.
			RenderTexture.active = renderTexture;
			var texture = new Texture2D(width, height);
			texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
			texture.Apply();
			camera.targetTexture = null;
			RenderTexture.active = null;

			var path = Path.Combine(Application.persistentDataPath, SNAPSHOT_FILE_NAME);
			File.WriteAllBytes(path, texture.EncodeToPNG());
			Object.Destroy(renderTexture);
			Object.Destroy(texture);
		}
	}
}
