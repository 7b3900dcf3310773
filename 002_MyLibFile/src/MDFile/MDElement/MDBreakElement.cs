/*
 * Claims a run of blank lines that begins with at least two, counting them in _breakCount.
 * CanParse peeks one line ahead with ReadLine, which leaves BufData alone, and always steps back
 * with UndoRead. ParaseItem then re-reads that line, keeps consuming blank lines, and hands the
 * first non-blank one back to the file.
 */
using System;

namespace MyLib.File.MDFile.MDElement
{
    /// <summary>
    /// MD要素の改行の基底クラス
    /// </summary>
    public class MDBreakElement : IMDElement
    {
        /// <summary>
        /// Br個数
        /// </summary>
        private int _breakCount;
        /// <summary>
        /// This is integer division by three: 2 blank lines give 0, 3 to 5 give 1, and 6 give 2.
        /// </summary>
        public int BreakCount { get { return _breakCount / 3; } }

        /// <summary>
        /// アイテムを取得
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.getItemType()"/>
        /// <returns>アイテムのタイプ</returns>
        public override ItemType getItemType()
        {
            return ItemType.Break;
        }

        /// <summary>
        /// 文字取得
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.GetValue()"/>
        /// <return>文字</return>
        public override string GetValue()
        {
            return "";
        }
        

        /// <summary>
        /// 解析可能判定
        /// 
        /// 判定条件
        /// 一つ目の空行 && 次の先頭が空行
        ///
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.CanParse(FileOperator)"/>
        /// <param name="file">ファイル</param>
        /// <returns>解析可否</returns>
        public override bool CanParse(FileOperator file)
        {
            _breakCount = 0;
            var isBreak = false;

            // １行目が空行判定
            if(file.BufData.Trim().Length == 0) {

                // 次の行を先読みし改行の改行か判断
                string buf = null;
                if((buf = file.ReadLine()) != null) {
                    // The current line may consist of whitespace only, but the peeked line must be
                    // exactly empty; if it holds spaces, the break is declined and the line goes
                    // on down the chain.
                    if(buf.Length == 0) {
                        _breakCount++;
                        isBreak = true;
                    }
                }

                // 1行戻す
                file.UndoRead();
            }

            return isBreak;
        }

        /// <summary>
        /// Break文を改行文字へ変換
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.Parse(FileOperator, IMDElement)"/>
        /// <param name="file">ファイル</param>
        protected override IMDElement ParaseItem(FileOperator file, IMDElement firstElement)
        {
            // Trace for three blank lines followed by "text": CanParse sets the count to 1, and
            // this replayed read raises it to 2. The loop counts the third line as 3, then undoes
            // "text" so the next readItem starts there.
            file.ReadLineToBuf();
            _breakCount++;
            while(file.ReadLineToBuf())
            {
                if(file.BufData.Trim().Length != 0) {
                    file.UndoRead();
                    break;
                }
                _breakCount++;
            }
            return this;
        }
    }
}
