/*
 * Converts a Markdown file into HTML by pulling parsed block items from a parser and writing each
 * one through a per-type writer method. convertTo builds two tables on every call. The first maps
 * each block item type to a writer and a reusable HTML element. The second is an ordered list of
 * inline rewriters that replace markup inside a block's text. Block writers that carry text pass
 * it through convertInnerElement, which chains the inline rewriters in list order. convert runs
 * the work synchronously, while convertAsynch runs it on the thread pool and reports completion
 * through a callback kept in a field that convertTo invokes.
 */
using MyLib.File;
using MyLib.File.HTMLFile.HTMLElement;
using MyLib.File.MDFile.MDElement;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace MyMarkdownViewer.Util
{
    public class MdFileConverter
    {
        /// <summary>
        /// Receives true when a conversion finished; false is passed only by convertAsynch's
        /// exception handler, since convertTo reaches the callback only on success.
        /// </summary>
        public delegate void onConvertComplete( bool result );

        #region 非同期処理用コールバック
        /// <summary>
        /// Set by convertAsynch and never cleared here, so once set, convertTo invokes it at the
        /// end of every successful conversion by this instance, including later synchronous ones.
        /// </summary>
        private onConvertComplete _completeCallback = null;
        #endregion

        /// <summary>
        /// コンバーター定義
        /// </summary>
        private class ElementPair
        {
            /// <summary>
            /// Reused for every item handled by this entry, with its properties overwritten each
            /// time; null for the Empty entry.
            /// </summary>
            public MyLib.File.HTMLFile.HTMLElement.IHTMLElement HtmlElement { get; set; }
            /// <summary>
            /// Null for block entries; for inline entries, the matcher whose CanParse and NextMatch
            /// state is reused for every text passed through it.
            /// </summary>
            public MyLib.File.MDFile.MDElement.IMDElement MDElement { get; set; }


            /// <summary>
            /// Exactly one of the two delegates is set, chosen by which constructor the method
            /// group matches: block writers return void and take four arguments, inline rewriters
            /// return a string and take three.
            /// </summary>
            public convertMdToHtmlDelegate   MdToHtmlDelegate { get; set; }
            public convertInnerMdToHtmlDelegate InnerMdToHtmlDelegate { get; set; }

            /// <summary>
            /// Block entry: convertTo calls its MdToHtmlDelegate.
            /// </summary>
            public ElementPair(IMDElement mdElement, IHTMLElement htmlElement, convertMdToHtmlDelegate convertDelegate )
            {
                MDElement           = mdElement;
                HtmlElement           = htmlElement;
                MdToHtmlDelegate    = convertDelegate;
                InnerMdToHtmlDelegate = null;
            }

            /// <summary>
            /// Inline entry: convertInnerElement calls its InnerMdToHtmlDelegate.
            /// </summary>
            public ElementPair(IMDElement mdElement, IHTMLElement htmlElement, convertInnerMdToHtmlDelegate convertDelegate)
            {
                MDElement           = mdElement;
                HtmlElement           = htmlElement;
                MdToHtmlDelegate    = null;
                InnerMdToHtmlDelegate = convertDelegate;
            }
        }

        /// <summary>
        /// Markdown→HTMLコンバーターデリゲート宣言
        /// </summary>
        /// <param name="mdElement"></param>
        /// <param name="htmlElement"></param>
        /// <param name="innerConverter"></param>
        private delegate void convertMdToHtmlDelegate(MyLib.File.FileOperator dest,MyLib.File.MDFile.MDElement.IMDElement mdElement, MyLib.File.HTMLFile.HTMLElement.IHTMLElement htmlElement,List<ElementPair> innerConverter);
        /// <summary>
        /// Inline rewriter: takes text already produced by earlier rewriters and returns it with
        /// its own matches replaced by HTML, or unchanged when nothing matches.
        /// </summary>
        private delegate string convertInnerMdToHtmlDelegate(IMDElement mdElement, IHTMLElement htmlElement, string data);

        public MdFileConverter()
        {
        }

        /// <summary>
        /// Blocks until the file is written; the bool result is discarded and exceptions reach the
        /// caller.
        /// </summary>
        public void convert(string sourceFile, string destFile)
        {
            convertTo(sourceFile, destFile);
        }

        public void convertAsynch(string sourceFile, string destFile, onConvertComplete callback )
        {
            // Stored so convertTo can report success. The Task is not kept, so this method returns
            // before the conversion finishes, and the callback runs on a thread-pool thread.
            _completeCallback = callback;

            // A conversion that throws is reported to the callback as a failure.
            Task.Run(() =>
            {
                try
                {
                    convertTo( sourceFile, destFile );
                }
                catch ( Exception e )
                {
                    MyLib.Util.LogUtil.Critical( e );
                    callback( false );
                }
            } );
        }

        /// <summary>
        /// Returns true on every normal return. Any failure while opening, parsing or writing
        /// leaves as an exception after both files are disposed, so the completion callback at the
        /// end is then skipped.
        /// </summary>
        private bool convertTo( string sourceFile, string destFile )
        {
            bool result = false;

            /// コンバーターテーブル定義
            Dictionary<IMDElement.ItemType, ElementPair> converterTable = new Dictionary<IMDElement.ItemType, ElementPair>()
            {
                { IMDElement.ItemType.ImageBlock,           new ElementPair( null, new HTMLImageElement(),             convertToImageBlock) },
                { IMDElement.ItemType.Code,                 new ElementPair( null, new HTMLCodeElement(),              convertToCode ) },
                { IMDElement.ItemType.Header,               new ElementPair( null, new HTMLHeaderElement(),            convertToHeader ) },
                { IMDElement.ItemType.Paragraph,            new ElementPair( null, new HTMLParagraphElement(),         convertToParagraph ) },
                { IMDElement.ItemType.Break,                new ElementPair( null, new HTMLBreakElement(),             convertToBreak ) },
                { IMDElement.ItemType.Table,                new ElementPair( null, new HTMLTableElement(),             convertToTable ) },
                { IMDElement.ItemType.List,                 new ElementPair( null, new HTMLListElement(),              convertToList ) },
                { IMDElement.ItemType.Blockquotes,          new ElementPair( null, new HTMLBlockquoteElement(),        convertToBlockquotes ) },
                { IMDElement.ItemType.HorizontalRule,       new ElementPair( null, new HTMLHorizontalRuleElement(),    convertToHorizontalRule ) },
                { IMDElement.ItemType.Empty,                new ElementPair( null, null,                               convertToEmpty ) },
            };

            // Both tables are rebuilt on each call, so their element instances are shared by all
            // items of one conversion but never between conversions. In this list order matters:
            // each rewriter sees the text after all earlier ones ran. For example, image markup is
            // already HTML by the time anchor, emphasis, strong, line-through and inline-break
            // matching run.
            List<ElementPair> innerConverterList = new List<ElementPair>()
            {
                new ElementPair( new MyLib.File.MDFile.MDElement.MDImageElement(),      new HTMLImageElement(),     convertToImage ),
                new ElementPair( new MyLib.File.MDFile.MDElement.MDAnchorElement(),     new HTMLAnchorElement(),    convertToAnchor ),
                new ElementPair( new MyLib.File.MDFile.MDElement.MDEmphasisElement(),   new HTMLEmphasisElement(),  convertToEmphasis ),
                new ElementPair( new MyLib.File.MDFile.MDElement.MDStrongElement(),     new HTMLStrongElement(),    convertToStrong ),
                new ElementPair( new MyLib.File.MDFile.MDElement.MDLineThroughElement(),new HTMLLineThroughElement(),convertToLineThrough ),
                new ElementPair( new MyLib.File.MDFile.MDElement.MDInlineBreakElement(),new HTMLInlineBreakElement(),convertToInlineBreak ),
            };

            // Opened before the outer try; if the destination cannot be opened, the outer finally
            // still disposes the source.
            FileOperator source = new FileOperator( sourceFile, FileOperator.OpenMode.Read );
            try
            {
                FileOperator dest   = new FileOperator( destFile, FileOperator.OpenMode.Write );
                try
                {
                    // The parser reads items from the open source one at a time.
                    var mdparser = new MyLib.File.MDFile.MDParser(source);
                    // The escape setting is read once per conversion, so a change made during a
                    // run applies from the next file.
                    bool isEscape = MyMarkdownViewer.Data.AppSettingsData.GetInstance().HTMLEscape;

                    IMDElement item = null;

                    // Items are written between the body tags in the order the parser returns
                    // them.
                    dest.WriteLine("<body>");

                    // readItem returns null once the source is exhausted, which ends the loop.
                    while ( ( item = mdparser.readItem() ) != null )
                    {
                        var type = item.getItemType();
                        if ( converterTable.ContainsKey( type ) )
                        {
                            // One element object serves every item of this type, so the escape
                            // flag and value are set again before each writer runs; otherwise the
                            // previous item's text would be written.
                            var htmlElement = converterTable[ type ].HtmlElement;
                            // Only the Empty entry has no HTML element.
                            if ( htmlElement != null )
                            {
                                htmlElement.IsEscape = isEscape;
                                htmlElement.Value = item.GetValue();
                            }

                            // The writer gets the raw MD item for type-specific data such as
                            // header level, table cells or list items, plus the prepared HTML
                            // element and the inline rewriters.
                            converterTable[ type ].MdToHtmlDelegate( dest, item, htmlElement, innerConverterList );
                        }
                        else
                        {
                            // Types missing from the table produce no HTML, only a console
                            // message.
                            Console.WriteLine("unknown type {0}", type );
                        }
                    }

                    dest.WriteLine("</body>");
                    dest.WriteLine("</html>");

                    // Reached only if every item was written without an exception.
                    result = true;
                }
                finally
                {
                    if ( dest   != null ) dest.Dispose();
                }
            }
            finally
            {
                if ( source != null ) source.Dispose();
            }

            /// 非同期コールバックが登録されていたら完了コールバック実行
            if ( _completeCallback != null)
            {
                // Runs after both files are closed, for synchronous and asynchronous calls alike
                // once the field is set.
                _completeCallback( result );
            }
            return result;
        }

        /// <summary>
        /// ソースコードをHTMLに変換
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="mdElement"></param>
        /// <param name="htmlElement"></param>
        /// <param name="innerConverter"></param>
        private void convertToCode(FileOperator writer, MyLib.File.MDFile.MDElement.IMDElement mdElement, IHTMLElement htmlElement,List<ElementPair> innerConverter)
        {
            // Code is escaped only; no inline rewriters run, so Markdown syntax inside a code
            // block stays literal.
            writer.WriteLine( htmlElement.EscapeValue() );
        }

        /// <summary>
        /// ヘッダーの出力
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="mdElement"></param>
        /// <param name="htmlElement"></param>
        /// <param name="innerConverter"></param>
        private void convertToHeader( FileOperator writer,IMDElement mdElement, IHTMLElement htmlElement,List<ElementPair> innerConverter )
        {
            // The text was set by convertTo; only the level has to be copied from the MD header.
            var header          = (HTMLHeaderElement)htmlElement;
            header.Level        = ((MDHeaderElement)mdElement).Level;

            writer.WriteLine( header.EscapeValue() );
        }

        /// <summary>
        /// 段落を出力
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="mdElement"></param>
        /// <param name="htmlElement"></param>
        /// <param name="innerConverter"></param>
        private void convertToParagraph(FileOperator writer,MyLib.File.MDFile.MDElement.IMDElement mdElement, IHTMLElement htmlElement, List<ElementPair> innerConverter)
        {
            // Escaping comes first and inline rewriting second, so tags produced by the rewriters
            // are not escaped again. The result is stored back into Value before writing.
            htmlElement.Value = convertInnerElement( innerConverter, htmlElement.EscapeValue() );
            writer.WriteLine( htmlElement.Value );
        }

        /// <summary>
        /// 改行の出力
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="mdElement"></param>
        /// <param name="htmlElement"></param>
        /// <param name="innerConverter"></param>
        private void convertToBreak(FileOperator writer,IMDElement mdElement, IHTMLElement htmlElement,List<ElementPair> innerConverter)
        {
            ((HTMLBreakElement)htmlElement).BreakCount = ((MDBreakElement)mdElement).BreakCount;
            // Rendered with ToString using the copied BreakCount; no escaping or inline rewriting
            // takes place.
            writer.WriteLine( htmlElement.ToString() );
        }

        /// <summary>
        /// 水平線の出力
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="mdElement"></param>
        /// <param name="htmlElement"></param>
        /// <param name="innerConverter"></param>
        private void convertToHorizontalRule(FileOperator writer,IMDElement mdElement, IHTMLElement htmlElement,List<ElementPair> innerConverter)
        {
            // Rendered with ToString; the value convertTo set is not passed through the inline
            // rewriters.
            writer.WriteLine(htmlElement.ToString());
        }

        /// <summary>
        /// 空白の出力
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="mdElement"></param>
        /// <param name="htmlElement"></param>
        /// <param name="innerConverter"></param>
        private void convertToEmpty(FileOperator writer,IMDElement mdElement, IHTMLElement htmlElement,List<ElementPair> innerConverter)
        {
            // Empty items emit a blank line; the HTML element is null here and must not be
            // touched.
            writer.WriteLine("");
        }

        /// <summary>
        /// テーブルの出力
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="mdElement"></param>
        /// <param name="htmlElement"></param>
        /// <param name="innerConverter"></param>
        private void convertToTable( FileOperator writer,IMDElement mdElement, IHTMLElement htmlElement,List<ElementPair> innerConverter)
        {
            // Casts rely on convertTo's table routing only Table items here.
            var table           = (MDTableElement)mdElement;
            var htmlTable       = (HTMLTableElement)htmlElement;

            htmlTable.TableWidth    = table.TableDef.Width;
            htmlTable.TableAlign    = table.TableDef.Align;
            htmlTable.Titles        = table.Titles;
            // Cleared because the same table element is reused for each table in the file; without
            // this, column definitions from earlier tables would accumulate.
            htmlTable.ColumnDefs.Clear();
            foreach ( var generalStruct in table.ColumnDefs )
            {
                // Each column definition's text is escaped in place before being added, while
                // titles and cells are passed on as they are.
                generalStruct.Value = htmlTable.EscapeValue( generalStruct.Value );
                htmlTable.ColumnDefs.Add( generalStruct );
            }
            htmlTable.Cells     = table.Cells;

            writer.WriteLine( htmlTable.ToString() );
        }

        /// <summary>
        /// リストの出力
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="mdElement"></param>
        /// <param name="htmlElement"></param>
        /// <param name="innerConverter"></param>
        private void convertToList(FileOperator writer, IMDElement mdElement, IHTMLElement htmlElement,List<ElementPair> innerConverter )
        {
            var list        = (MDListElement)mdElement;
            var htmlList    = (HTMLListElement)htmlElement;

            // Maps MD list kinds to HTML ones; a kind missing here would make either dictionary
            // lookup throw KeyNotFoundException.
            Dictionary<MDListElement.ListType, HTMLListElement.ListType> typeMapping = new Dictionary<MDListElement.ListType, HTMLListElement.ListType>()
            {
                {MDListElement.ListType.Ordered,    HTMLListElement.ListType.Ordered },
                {MDListElement.ListType.Unordered,  HTMLListElement.ListType.Unordered }
            };

            // Reset because the list element is reused for each list in the file.
            htmlList.clear();
            var item = list.readNextItem();
            // The outer tag kind comes from the first item only and is used for both the opening
            // and closing tags.
            var type = item.Type;

            htmlList.addStartTag( typeMapping[type] );
            // readNextItem yields top-level items until it returns null; nested items are written
            // by addListitem's recursion.
            while ( item != null )
            {
                addListitem( item, typeMapping, list, htmlList, innerConverter );
                item = list.readNextItem();
            }
            htmlList.addEndTag( typeMapping[type] );

            writer.WriteLine( htmlList.ToString() );
        }

        /// <summary>
        /// 画像出力
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="mdElement"></param>
        /// <param name="htmlElement"></param>
        /// <param name="innerConverter"></param>
        private void convertToImageBlock(FileOperator writer,IMDElement mdElement, IHTMLElement htmlElement,List<ElementPair> innerConverter)
        {
            var image       = ( MDImageBlockElement )mdElement;
            var htmlImage   = ( HTMLImageElement ) htmlElement;
            // A new div wraps each image so the block can carry alignment, with the image HTML as
            // its content.
            var htmlDiv     = new HTMLDivElement();

            // The MD value is the image source; alt, width, height and alignment come from the MD
            // element's getters.
            htmlImage.Src    = mdElement.GetValue();
            htmlImage.Alt    = image.getAlt();
            htmlImage.Width  = image.getWidth();
            htmlImage.Height = image.getHeight();
            htmlDiv.Align    = image.getAlign();
            htmlDiv.Value    = htmlImage.ToString();

            writer.WriteLine( htmlDiv.ToString() );
        }

        /// <summary>
        /// 引用出力
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="mdElement"></param>
        /// <param name="htmlElement"></param>
        /// <param name="innerConverter"></param>
        private void convertToBlockquotes( FileOperator writer,IMDElement mdElement, IHTMLElement htmlElement, List<ElementPair> innerConverter)
        {
            // Handled like a paragraph: escaped text, then inline rewriting, written without
            // storing it back.
            writer.WriteLine( convertInnerElement( innerConverter,htmlElement.EscapeValue() ) );
        }

        /// <summary>
        /// リスト項目の出力
        /// </summary>
        /// <param name="item"></param>
        /// <param name="typeMapping"></param>
        /// <param name="mdElement"></param>
        /// <param name="htmlElement"></param>
        /// <param name="innerConverter"></param>
        private void addListitem( MDListElement.ListItem item, Dictionary<MDListElement.ListType,HTMLListElement.ListType> typeMapping, MDListElement mdElement, MyLib.File.HTMLFile.HTMLElement.HTMLListElement htmlElement, List<ElementPair> innerConverter)
        {
            // Each item writes an opening item tag, its escaped and rewritten text, any nested
            // list, then the closing item tag. Example: item a with one child b yields open item,
            // a, open nested list, open item, b, close item, close nested list, close item.
            htmlElement.addStartListTag();
            htmlElement.addData(convertInnerElement(innerConverter, htmlElement.EscapeValue(item.Value)));

            if ( item.Child != null )
            {
                var childList   = item.Child;
                // The nested list's kind comes from its first child.
                var childType   = childList[ 0 ].Type;

                htmlElement.addStartTag( typeMapping[ childType ] );
                for ( int i = 0; i < childList.Count; ++i )
                {
                    // Recursion handles any nesting depth, with every level appending to the same
                    // HTML list element.
                    addListitem( childList[ i ], typeMapping, mdElement, htmlElement, innerConverter );
                }
                htmlElement.addEndTag( typeMapping[ childType ] );
            } 

            htmlElement.addEndListTag();
        }

        /// <summary>
        /// 文字列変換コンバーター呼び出し
        /// </summary>
        /// <param name="innerMdElement"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private string convertInnerElement( List<ElementPair> innerMdElement,string data)
        {
            // Every entry here must come from the inline constructor, since only that sets the
            // delegate called below. Each rewriter's output becomes the next one's input.
            foreach ( var element in innerMdElement )
            {
                data = element.InnerMdToHtmlDelegate( element.MDElement, element.HtmlElement, data );
            }

            return data;
        }

        /// <summary>
        /// リンクの出力
        /// </summary>
        /// <param name="mdElement"></param>
        /// <param name="htmlElement"></param>
        /// <param name="data"></param>
        private string convertToAnchor( IMDElement mdElement, IHTMLElement htmlElement,string data)
        {
            var ret = data;
            // CanParse scans the text and prepares the matches that NextMatch steps through; with
            // no match, the input is returned untouched.
            if ( !mdElement.CanParse( data ) )
            {
                return ret;
            }

            var html = (HTMLAnchorElement)htmlElement;

            while ( mdElement.NextMatch() )
            {
                // The title is escaped but the link is taken as it is; the shared anchor element
                // is refilled for each match and spliced in at its position.
                html.Title = html.EscapeValue( mdElement.GetValue() );
                html.Link = ((MDAnchorElement)mdElement).getLink();
                ret = replace( ret, mdElement.MatchIndex, mdElement.MatchLength, html.ToString() );
            }
            return ret;
        }

        /// <summary>
        /// 行内改行要素
        /// </summary>
        /// <param name="mdElement"></param>
        /// <param name="htmlElement"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private string convertToInlineBreak( IMDElement mdElement, IHTMLElement htmlElement, string data)
        {
            var ret         = new List<string>();
            // CRLF and lone CR become LF before splitting, so 'a\r\nb\rc' gives three lines and
            // the joined result always uses LF.
            string[] lines  = data.Replace( "\r\n", "\n" ).Replace("\r","\n").Split( '\n' );
            var md          = (MDInlineBreakElement)mdElement;
            var html        = (HTMLInlineBreakElement)htmlElement;

            for ( int i = 0; i < lines.Length; ++i )
            {
                // A matching line becomes the element's value followed by the break tag; other
                // lines pass through unchanged.
                if ( md.CanParse( lines[i] ) )
                {
                    ret.Add(md.GetValue() + html.ToString());
                }
                else
                {
                    ret.Add(lines[i]);
                }
            }

            return string.Join("\n", ret);
        }

        /// <summary>
        /// 画像要素変換
        /// </summary>
        /// <param name="mdElement"></param>
        /// <param name="htmlElement"></param>
        /// <param name="data"></param>
        private string convertToImage( IMDElement mdElement, IHTMLElement htmlElement,string data)
        {
            var ret = data;
            if ( !mdElement.CanParse( data ) )
            {
                return ret;
            }
            var html    = (HTMLImageElement)htmlElement;
            var md      = (MDImageElement)mdElement;

            while ( mdElement.NextMatch() )
            {
                // All four image properties are overwritten for each match before rendering, so
                // nothing carries over from the previous match.
                html.Src    = mdElement.GetValue();
                html.Alt    = md.getAlt();
                html.Height = md.getHeight();
                html.Width  = md.getWidth();
                ret = replace( ret, mdElement.MatchIndex, mdElement.MatchLength, html.ToString() );
            }
            return ret;
        }

        /// <summary>
        /// [意味的強調]の要素変換
        /// </summary>
        /// <param name="mdElement"></param>
        /// <param name="htmlElement"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private string convertToEmphasis( IMDElement mdElement, IHTMLElement htmlElement,string data)
        {
            var ret = data;
            if ( !mdElement.CanParse( data ) )
            {
                return ret;
            }
            var html = (HTMLEmphasisElement)htmlElement;
             
            while ( mdElement.NextMatch() )
            {
                html.Value = mdElement.GetValue();
                // Emphasis and strong render through EscapeValue, while anchor, image and
                // line-through render through ToString.
                ret = replace( ret, mdElement.MatchIndex, mdElement.MatchLength, html.EscapeValue() );
            }

            return ret;
        }

        /// <summary>
        /// [強い強調]の要素変換
        /// </summary>
        /// <param name="mdElement"></param>
        /// <param name="htmlElement"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private string convertToStrong(IMDElement mdElement, IHTMLElement htmlElement,string data)
        {
            var ret = data;
            if ( !mdElement.CanParse( data ) )
            {
                return ret;
            }
            var html = (HTMLStrongElement)htmlElement;

            while ( mdElement.NextMatch() )
            {
                html.Value = mdElement.GetValue();
                ret = replace( ret, mdElement.MatchIndex, mdElement.MatchLength, html.EscapeValue() );
            }

            return ret;
        }

        /// <summary>
        /// 取り消し線要素
        /// </summary>
        /// <param name="mdElement"></param>
        /// <param name="htmlElement"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private string convertToLineThrough(IMDElement mdElement, IHTMLElement htmlElement,string data)
        {
            var ret = data;
            if ( !mdElement.CanParse( data ) )
            {
                return ret;
            }
            var html = (HTMLLineThroughElement)htmlElement;

            while ( mdElement.NextMatch() )
            {
                html.Value = mdElement.GetValue();
                // Value is set from the match before the tag is rendered with ToString.
                ret = replace( ret, mdElement.MatchIndex, mdElement.MatchLength, html.ToString() );
            }

            return ret;
        }

        /// <summary>
        /// Replaces length characters starting at index with data: replace("ab**c**d", 2, 5, "X")
        /// gives "abXd". If index plus length exceeds src.Length, Substring throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private string replace( string src,int index,int length,string data)
        {
            return src.Substring( 0, index ) + data + src.Substring( index + length );
        }
    }
}
