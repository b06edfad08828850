namespace BreakBlockBall.Systems.Directors
{
    /// <summary>
    /// ゲームシステム.
    /// </summary>
    public static class DirectorSystem
    {
        /// <summary>
        /// ゲーム開始可能状態
        /// </summary>
        public static bool Starting(this IDirector entity)
            => entity.Status == GamePlayScreenStatus.Starting;

        /// <summary>
        /// ゲームプレイ状態
        /// </summary>
        public static bool Playing(this IDirector entity)
            => entity.Status == GamePlayScreenStatus.Playing;

        /// <summary>
        /// ゲーム終了状態
        /// </summary>
        public static bool Finishing(this IDirector entity)
            => entity.Status == GamePlayScreenStatus.Finishing;
    }
}
