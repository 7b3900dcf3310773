/*
 * Turns an open Markdown file into a sequence of parsed blocks, one per readItem call. The
 * constructor links the element parsers into a chain. Each readItem reads one line into the file's
 * buffer and offers it to the chain from the front; the first element whose CanParse accepts the
 * line consumes the block and returns itself. The FileOperator must already be opened for reading
 * and stays owned by the caller, because Dispose here never closes it.
 */
using System;
using MyLib.File.MDFile.MDElement;

namespace MyLib.File.MDFile
{
    /// <summary>
    /// MDの解析クラス
    /// </summary>
    public class MDParser : IDisposable
    {
        /// <summary>
        /// ファイル
        /// </summary>
        protected FileOperator _file = null;

        /// <summary>
        /// 破棄
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// 解析アイテム
        /// </summary>
        private IMDElement _item = null;


        /// <summary>
        /// MDファイルを解析
        /// </summary>
        /// <param name="file"></param>
        public MDParser(FileOperator file)
        {
            _file = file;

            // マークダウンの要素を生成して返す
            // 各クラスにマークダウンの解析クラスを追加
            _item = new MDCodeElement();

            // Order decides which element wins. Code fences are tried first, and "* * *" reaches
            // the horizontal rule before the list. MDBreakElement is tried before MDEmptyElement,
            // so a blank line followed by an empty one goes to the break element. Each element is
            // a single reused instance, so a returned element's values change on the next block of
            // the same kind.
            _item.SetNext(new MDImageBlockElement())
                 .SetNext(new MDAnchorElement())
                 .SetNext(new MDHorizontalLineElement())
                 .SetNext(new MDHeaderElement())
                 .SetNext(new MDTableElement())
                 .SetNext(new MDListElement())
                 .SetNext(new MDBlockquotesElement())
                 .SetNext(new MDParagraphElement())
                 .SetNext(new MDBreakElement())
                 .SetNext(new MDEmptyElement());
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        ~MDParser()
        {
            Dispose(false);
        }

        /// <summary>
        /// Disposeの明示的な処理
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 次のアイテムを読み取り返す
        /// </summary>
        /// <returns>次のアイテム</returns>
        public IMDElement readItem()
        {
            // Eof is also true when the file was never opened for reading, in which case readItem
            // returns null at once.
            if(_file.Eof) {
                return null;
            }
            // null also comes back when no element in the chain accepts the line.
            return _item.Parse(_file, _item);
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        /// <param name="isDisposing">disposingフラグ</param>
        protected virtual void Dispose(bool isDisposing)
        {
            if(_disposed) {
                return;
            }

            if(isDisposing) {
                // dispose managed resources
            }

            _disposed = true;
        }
    }
}
