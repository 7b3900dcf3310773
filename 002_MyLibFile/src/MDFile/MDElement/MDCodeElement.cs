/*
 * Collects a fenced code block. The line starting with ``` opens the block and is dropped. The
 * following lines are kept with escaped backticks undone, and the next line starting with ```
 * closes the block and is dropped too.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MyLib.Util;

namespace MyLib.File.MDFile.MDElement
{
    /// <summary>
    /// MD要素のコードの基底クラス
    /// </summary>
    public class MDCodeElement : IMDElement
    {
        /// <summary>
        /// コードマーク
        /// </summary>
        private const string MDTag = "```";


        /// <summary>
        /// 要素約物を取得
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.getItemType()"/>
        /// <returns></returns>
        public override ItemType getItemType()
        {
            return ItemType.Code;
        }

        /// <summary>
        /// 解析した要素を取得
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.GetValue()"/>
        public override string GetValue()
        {
            return String.Join( Environment.NewLine, _values );
        }


        /// <summary>
        /// コード存在判定
        /// </summary>
        /// <param name="file">ファイル</param>
        /// <returns></returns>
        public override bool CanParse(FileOperator file)
        {
            // Any text after the fence on the opening line, such as a language name, is accepted
            // and discarded.
            return file.BufData.StartsWith(MDTag);
        }

        /// <summary>
        /// データを解析
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.Parse(FileOperator, IMDElement)"/>
        protected override IMDElement ParaseItem(FileOperator file, IMDElement firstElement)
        {
            _values.Clear();

            var data = file.BufData;
            // Without a closing fence, every remaining line of the file goes into the block.
            // Example: the lines "```cs", "a", "\`b" and "```" give GetValue "a", a NewLine, then
            // "`b".
            while((data = file.ReadLine()) != null) {

                // 終了判定
                if(data.StartsWith(MDTag)) {
                    break;
                }

                // 格納
                _values.Add( UnEscapeValue(data) );
            }

            return this;
        }

        // 複数行格納
        private List<string> _values = new List<string>();
    }
}
