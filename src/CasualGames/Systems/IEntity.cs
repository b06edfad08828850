using UnityEngine;

namespace CasualGames.Systems
{
    /// <summary>
    /// エンティティ関連システムのインタフェース。
    /// </summary>
    public interface IEntity
    {
        /// <summary>
        /// MonoBehaviourコンポーネント。
        /// </summary>
        MonoBehaviour MonoBehaviour { get; }

        /// <summary>
        /// Transformコンポーネント。
        /// </summary>
        Transform Transform { get; }
    }
}
