namespace MyLib.File
{
    /// <summary>
    /// Excel操作クラス
    /// </summary>
    public class ExcelOperator
    {
        /// <summary>
        /// 初期化
        /// </summary>
        public ExcelOperator()
        {
        }


    }
}
