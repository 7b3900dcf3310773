/*
 * Recognises a line that holds nothing but an image, written as ![alt](src), optionally with
 * attributes after ":=" inside the parentheses. It stores alt, src, align, width and height as
 * strings. CanParse tests the whole buffered line, and ParaseItem then reads the groups from that
 * same match, so the two must run in that order on the same instance.
 */
using System;
using System.Text.RegularExpressions;

namespace MyLib.File.MDFile.MDElement
{
    /// <summary>
    /// MD画像クラス
    /// !shite=hoege.png width=100 height=100
    /// </summary>
    public class MDImageBlockElement : IMDElement
    {
        // ![alt](src:=attrs)
        private string _src;
        private string _alt;
        private string _align;
        private string _width;
        private string _height;


        /// <summary>
        /// アイテムを取得
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.getItemType()"/>
        /// <returns>アイテムのタイプ</returns>
        public override ItemType getItemType()
        {
            return ItemType.ImageBlock;
        }

        /// <summary>
        /// 表示文字を取得
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.GetValue()"/>
        /// <return>文字</return>
        public override string GetValue()
        {
            return _src;
        }

        /// <summary>
        /// 代替文字を取得
        /// </summary>
        /// <returns>代替文字</returns>
        public string getAlt()
        {
            return _alt;
        }

        public string getAlign()
        {
            return _align;
        }

        public string getHeight()
        {
            return _height;
        }

        public string getWidth()
        {
            return this._width;
        }

        public bool HasAttrs()
        {
            // True when any of align, height or width is non-empty. Call this only after
            // ParaseItem; before the first parse the fields are null.
            return !(0 >= _align.Length && 0 >= this._height.Length) || 0 < this._width.Length;
        }


        /// <summary>
        /// 解析可能判定
        /// 
        /// data[0] = Hoge
        ///
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.CanParse(FileOperator)"/>
        /// <param name="file">ファイル</param>
        /// <returns></returns>
        public override bool CanParse(FileOperator file)
        {
            // 画像の判定
            string pattern = @"^!\[(?<{0}>.*?)]\((?<{1}>.*?)\)$";
            pattern = pattern.Replace( "{0}", GroupKey.Alt );
            pattern = pattern.Replace( "{1}", GroupKey.Src );
            // The ^ and $ anchors require the image to be the whole line; text around it sends the
            // line on down the chain.
            return IsMatch( pattern, file.BufData );
        }

        /// <summary>
        /// 解析
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.Parse(FileOperator, IMDElement)"/>
        /// <param name="file">ファイル</param>
        protected override IMDElement ParaseItem(FileOperator file, IMDElement firstElement)
        {
            // Every field is reset first, so values from the previous image block do not carry
            // over into this one.
            _src = "";
            _alt = "";
            _align = "";
            _width = "";
            _height = "";

            // 画像の判定
            _alt = GetGroupValue(GroupKey.Alt);
            _src = GetGroupValue(GroupKey.Src);

            // 属性値のマッチ
            string pattern = @"(?<{0}>.*)\s*:=(?<{1}>.*)";
            pattern = pattern.Replace("{0}", GroupKey.Src);
            pattern = pattern.Replace("{1}", GroupKey.Attrs);
            Regex reg = new Regex( pattern );
            // The greedy src group runs up to the last ":=". For example,
            // "pic.png:=w=100&h=50&a=right" gives src "pic.png" and attribute text
            // "w=100&h=50&a=right". Without ":=", src is kept as written.
            var match = reg.Match(_src);
            if(match.Success) {
                _src = match.Groups[GroupKey.Src].Value.Trim();

                // 属性を解析
                var attrs = match.Groups[GroupKey.Attrs].Value.Split(AttrKey.Separator);
                foreach(var elem in attrs) {
                    var wk = elem.Split('=');
                    if(wk.Length < 2) {
                        continue;
                    }

                    // Keys are only lowercased and values are trimmed. "a", "w" and "h" set align,
                    // width and height, a later repeat wins, and other keys are ignored.
                    wk[0] = wk[0].ToLower();
                    wk[1] = wk[1].Trim();

                    // 寄せ
                    if(wk[0].Equals(AttrKey.Align)) {
                        _align = wk[1];
                    }

                    // 幅
                    else if(wk[0].Equals(AttrKey.Width)) {
                        _width = wk[1];
                    }

                    // 高さ
                    else if(wk[0].Equals(AttrKey.Height)) {
                        _height = wk[1];
                    }
                }
            }

            return this;
        }
    }
}
