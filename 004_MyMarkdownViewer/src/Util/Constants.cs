namespace MyMarkdownViewer.Util
{
    /// <summary>
    /// 拡張子
    /// </summary>
    public static class Extension
    {
        public const string Css = "css";
        /// <summary>
        /// Written without a leading dot, so callers must add one if they compare against full
        /// extensions.
        /// </summary>
        public const string Markdown = "md";
        public const string MarkdownArchive = "mmv";
    }

    /// <summary>
    /// フォーマット
    /// </summary>
    public static class Format
    {
        /// <summary>
        /// 年月日時分秒
        /// </summary>
        public const string Date = "yyyyMMddHHmmss";
    }
}
