using System.Collections.Generic;
using CasualGames.Systems;
using UnityEngine;
using BreakBlockBall.Components.Stages;

namespace BreakBlockBall.Systems.Stages
{
    /// <summary>
    /// フロアシステムを公開するインタフェース。
    /// </summary>
    public interface IFloor : IEntity
    {
        /// <summary>
        /// ステージコンフィグ。
        /// </summary>
        StageConfig StageConfig { get; }

        /// <summary>
        /// ステージ位置。
        /// </summary>
        StagePosition StagePosition { get; }

        /// <summary>
        /// プレハブ辞書。
        /// </summary>
        Dictionary<string, GameObject> Prefabs { get; }

        /// <summary>
        /// エリアゲームオブジェクトリスト。
        /// </summary>
        List<GameObject> Areas { get; }
    }
}
