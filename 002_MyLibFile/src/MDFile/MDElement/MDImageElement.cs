/*
 * Finds inline images of the form ![alt](src) anywhere in a string and reads optional width and
 * height attributes written after ":=" in the source part. Callers use CanParse(string) and then
 * NextMatch for each image. The NextMatch override parses the selected match into _src, _width and
 * _height, so GetValue and the getters describe that image. It never accepts a whole line from the
 * file.
 */
using System;
using System.Text.RegularExpressions;

namespace MyLib.File.MDFile.MDElement
{
    /// <summary>
    /// MD画像クラス
    /// !shite=hoege.png width=100 height=100
    /// </summary>
    public class MDImageElement : IMDElement
    {
        // ![alt](src:=attrs)
        private string _src;
        private string _width;
        private string _height;


        /// <summary>
        /// アイテムを取得
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.getItemType()"/>
        /// <returns>アイテムのタイプ</returns>
        public override ItemType getItemType()
        {
            return ItemType.Image;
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
            // Unlike src, width and height, alt is read from the current match rather than from a
            // stored field.
            return GetGroupValue( GroupKey.Alt );
        }


        /// <summary>
        /// 高さを取得
        /// </summary>
        /// <returns>高さ</returns>
        public string getHeight()
        {
            return _height;
        }

        /// <summary>
        /// 幅取得
        /// </summary>
        /// <returns>幅</returns>
        public string getWidth()
        {
            return _width;
        }


        /// <summary>
        /// 解析可能判定
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.CanParse(FileOperator)"/>
        public override bool CanParse(FileOperator file)
        {
            return false;
        }

        /// <summary>
        /// 解析可能判定
        /// 
        /// data[0] = Hoge
        ///
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.CanParse(FileOperator)"/>
        /// <param name="data">解析すうデータ</param>
        /// <returns>解析結果</returns>
        public override bool CanParse(string data)
        {
            string pattern = @"!\[(?<{0}>.*?)]\((?<{1}>.*?)\)";
            pattern = pattern.Replace( "{0}", GroupKey.Alt );
            pattern = pattern.Replace( "{1}", GroupKey.Src );
            // There are no anchors here, so each image in a line produces its own match, and
            // NextMatch visits them from last to first.
            return IsMatches( pattern, data );
        }


        /// <summary>
        /// 次の文字 判定＆パース
        /// </summary>
        /// <returns>判定結果</returns>
        override public bool NextMatch()
        {
            bool isMatch = base.NextMatch();

            if(isMatch) {
                // Width and height are cleared for each image, so an image without attributes does
                // not take the previous image's values.
                _height = "";
                _width = "";

                // 属性値のマッチ
                string pattern = @"(?<{0}>.*)\s*:=(?<{1}>.*)";
                pattern = pattern.Replace("{0}", GroupKey.Src);
                pattern = pattern.Replace("{1}", GroupKey.Attrs);
                Regex reg = new Regex( pattern );
                _src = GetGroupValue( GroupKey.Src );

                // Example: "a.png:=w=80&h=40" gives src "a.png", width "80" and height "40".
                // Without ":=", src is the group text exactly as captured.
                var match = reg.Match( _src );
                if (match.Success) {
                    _src = match.Groups[GroupKey.Src].Value.Trim();

                    // 属性を解析
                    var attrs = match.Groups[GroupKey.Attrs].Value.Split(AttrKey.Separator);
                    foreach(var elem in attrs) {
                        var wk = elem.Split('=');
                        if(wk.Length < 2) {
                            continue;
                        }

                        // Only "w" and "h" are used. An "a" key, which the block element reads as
                        // align, is ignored here, as are other keys and pieces without '='.
                        wk[0] = wk[0].ToLower();
                        wk[1] = wk[1].Trim();

                        // 幅
                        if(wk[0].Equals(AttrKey.Width)) {
                            _width = wk[1];
                        }

                        // 高さ
                        else if(wk[0].Equals(AttrKey.Height)) {
                            _height = wk[1];
                        }
                    }
                }

            }

            return isMatch;
        }

        /// <summary>
        /// 解析
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.Parse(FileOperator, IMDElement)"/>
        /// <param name="file">ファイル</param>
        protected override IMDElement ParaseItem(FileOperator file, IMDElement firstElement)
        {
            return null;
        }
    }
}
