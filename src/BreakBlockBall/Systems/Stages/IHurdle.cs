using System.Collections.Generic;
using CasualGames.Systems;
using UnityEngine;
using BreakBlockBall.Components.Stages;

namespace BreakBlockBall.Systems.Stages
{
    /// <summary>
    /// 障害ブロックシステムを公開するインタフェース。
    /// </summary>
    public interface IHurdle : IEntity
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

        /// <summary>
        /// ステージエリアパターンリスト。
        /// </summary>
        List<StageAreaPattern> StageAreaPatterns { get; }

        /// <summary>
        /// ハードルパラメータパターンリスト。
        /// </summary>
        List<HurdleParameter> HurdleParameterPatterns { get; }
    }

    /// <summary>
    /// ハードルパラメータの種類。
    /// </summary>
    public enum HurdleParameterType
    {
        /// <summary>
        /// 破壊ブロック１。
        /// </summary>
        BrokenBlock1,

        /// <summary>
        /// 破壊ブロック２。
        /// </summary>
        BrokenBlock2,

        /// <summary>
        /// 破壊ブロック３。
        /// </summary>
        BrokenBlock3,

        /// <summary>
        /// 破壊ブロック４。
        /// </summary>
        BrokenBlock4,

        /// <summary>
        /// 障害ブロック１。
        /// </summary>
        WallBlock1,

        /// <summary>
        /// 障害ブロック２。
        /// </summary>
        WallBlock2,

        /// <summary>
        /// 障害ブロック３。
        /// </summary>
        WallBlock3,
    }

    /// <summary>
    /// ハードルの種類。
    /// </summary>
    public enum HurdleType
    {
        /// <summary>
        /// ハードルなし。
        /// </summary>
        None,

        /// <summary>
        /// 破壊ブロック。
        /// </summary>
        BrokenBlock,

        /// <summary>
        /// 障害ブロック。
        /// </summary>
        WallBlock,
    }
}
