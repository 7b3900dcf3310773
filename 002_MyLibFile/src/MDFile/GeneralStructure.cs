/*
 * Holds five string settings: Align, ColSpan, RowSpan, Value and Width. The constructor calls
 * Clear, so each starts as an empty string rather than null.
 */
namespace MyLib.File.MDFile
{
    public class GeneralStructure
    {
        public string Align { get; set; }
        public string ColSpan { get; set; }
        public string RowSpan { get; set; }
        public string Value { get; set; }
        public string Width { get; set; }

        /// <summary>
        /// 初期化
        /// </summary>
        public GeneralStructure()
        {
            Clear();
        }

        /// <summary>
        /// データを消す
        /// </summary>
        public void Clear()
        {
            Align   = "";
            ColSpan = "";
            RowSpan = "";
            Value   = "";
            Width   = "";
        }
    }
}
