namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// 概要 : コントローラ番号情報
    /// <para>ClassName : SqlControllerNumberInfo</para>
    /// </summary>
    public static class SqlControllerNumberInfo
    {
        /// <summary>
        /// カメラグループの画面数(SCREEN_COUNT)から画面の枠数を返す
        /// </summary>
        public static int GetScreenCount(int screenCount)
        {
            return screenCount;
        }
    }
}
