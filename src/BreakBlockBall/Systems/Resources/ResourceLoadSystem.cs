/*
 * Loads text assets through UnityEngine.Resources and parses them as JSON with JsonUtility or as
 * comma-split CSV rows. When the asset is missing, LoadJson returns default(T) and the other two
 * loaders return null.
 */
using BreakBlockBall.Components.Stages;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace BreakBlockBall.Systems.Resources
{
    /// <summary>
    /// リソースロードシステム.
    /// </summary>
    public static class ResourceLoadSystem
    {
        /// <summary>
        /// JsonUtility cannot parse a top-level JSON array, so list files must be an object holding
        /// an "Items" array. The class needs Serializable for JsonUtility to fill it.
        /// </summary>
        [System.Serializable]
        private class Wrapper<T>
        {
            public List<T> Items = new List<T>();
        }

        /// <summary>
        /// JSONを読み込む.
        /// </summary>
        public static T LoadJson<T>(string path)
        {
            var textAsset = Load<TextAsset>(path);
            if (textAsset == null)
            {
                return default(T);
            }

            var jsonData = JsonUtility.FromJson<T>(textAsset.text);
            return jsonData;
        }

        /// <summary>
        /// JSONを複数読み込む.
        /// </summary>
        public static List<T> LoadJsons<T>(string path)
        {
            var textAsset = Load<TextAsset>(path);
            if (textAsset == null)
            {
                return null;
            }

            var jsonData = JsonUtility.FromJson<Wrapper<T>>(textAsset.text);
            return jsonData.Items;
        }

        /// <summary>
        /// CSVを読み込む.
        /// </summary>
        public static List<List<string>> LoadCsv(string path)
        {
            var textAsset = Load<TextAsset>(path);
            if (textAsset == null)
            {
                return null;
            }

            var list = new List<List<string>>();
            var stringReader = new StringReader(textAsset.text);
            // Peek returns -1 at the end of the text, which ends the loop.
            while (stringReader.Peek() != -1)
            {
                var lineBuffer = stringReader.ReadLine();
                // Each line is split on every comma with no handling of quotes. A quoted field
                // containing a comma therefore becomes two entries, and an empty line yields one
                // empty string.
                var split = new List<string>(lineBuffer.Split(','));
                list.Add(split);
            }

            return list;
        }

        /// <summary>
        /// リソース取得.
        /// </summary>
        public static T Load<T>(string path) where T : Object
            => UnityEngine.Resources.Load<T>(path);
    }
}
