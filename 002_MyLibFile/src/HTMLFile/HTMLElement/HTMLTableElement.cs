/*
 * Renders a table from data already split into parts: table width and alignment, one style entry
 * per column, a list of header titles, and rows of cells that may carry rowspan and colspan.
 * ToString and EscapeValue share one builder. They differ only in the function passed to it. One
 * returns each string unchanged, and the other is the base escaping helper. The builder collects
 * string fragments in order and joins them at the end. Fields are filled from outside, for example
 * by copying a parsed Markdown table.
 */
using System;
using System.Collections.Generic;
using MyLib.File.MDFile;
using System.Text;

namespace MyLib.File.HTMLFile.HTMLElement
{
    public class HTMLTableElement : IHTMLElement
    {
        /// <summary>
        /// A CSS width; when non-empty, it is written as an inline width style on the table tag.
        /// </summary>
        public string TableWidth { get; set; }
        public string TableAlign { get; set; }

        public List<string> Titles { get; set; }
        /// <summary>
        /// One entry per colgroup tag; only Align and Width are read from each.
        /// </summary>
        public List<GeneralStructure> ColumnDefs { get; set; }

        /// <summary>
        /// Rows of cells; each cell's Value, RowSpan and ColSpan are written into a td tag.
        /// </summary>
        public List<List<GeneralStructure>> Cells { get; set; }

        //------------------------------------------------------------
        public HTMLTableElement()
        :base() 
        {
            // Everything starts empty, so the Length checks and loops in the builder work on a
            // fresh table and render an empty header row.
            TableWidth = "";
            TableAlign = "";
            Titles = new List<string>();
            ColumnDefs = new List<GeneralStructure>();
            Cells = new List<List<GeneralStructure>>();
        }

        //------------------------------------------------------------
        public HTMLTableElement(string value) 
        :this() 
        {
            Value = value;
        }

        //-----------------------------------------------------------------------
        //  IHTMLElement
        //-----------------------------------------------------------------------
        //------------------------------------------------------------
        public override HTMLElement getElementType()
        {
            return HTMLElement.Table;
        }
        //------------------------------------------------------------
        public override string EscapeValue()
        {
            // Passes the base class's one-string escaping method as the encoder, so every
            // attribute value, title and cell goes through it.
            return getHtml(EscapeValue);
        }
        //------------------------------------------------------------
        public override string ToString()
        {
            // An identity function here makes the builder emit every value unchanged.
            return getHtml(v => v);
        }
        //------------------------------------------------------------
        private string getHtml(Func<string, string> encode)
        {
            // Fragments collected in output order and joined with no separator at the end.
            List<string> dataList = new List<string>();

            StringBuilder sbd = new StringBuilder();
            StringBuilder sbCss = new StringBuilder();

            // テーブルヘッダー
            sbd.Append("<table ");
            if (0 < this.TableAlign.Length)
            {
                // Substitution uses Replace on a marker instead of string.Format. With TableAlign
                // "center" and TableWidth "80%", the tag becomes <table  align="center"
                // style="width:80%;" >, where the doubled spaces come from the padding around each
                // piece.
                sbd.Append(@" align=""{0}"" ".Replace("{0}", encode(this.TableAlign)));
            }
            if (0 < this.TableWidth.Length)
            {
                sbd.Append(@" style=""width:{0};"" ".Replace("{0}", encode(this.TableWidth)));
            }
            sbd.Append(">");
            dataList.Add(sbd.ToString());
            dataList.Add("\n");

            // One colgroup tag per column definition. Both builders are cleared on each pass, so
            // nothing carries over from the previous column.
            foreach (var columnDef in this.ColumnDefs)
            {
                sbd.Clear();
                sbCss.Clear();

                sbd.Append("<colgroup ");
                if (0 < columnDef.Align.Length)
                {
                    // With Align "left" and Width "30%", the tag becomes <colgroup
                    // style="text-align:left; width:30%; "  />. If both are empty, the style
                    // attribute is left out.
                    sbCss.Append("text-align:{0};".Replace("{0}", encode(columnDef.Align)));
                }
                if (0 < columnDef.Width.Length)
                {
                    sbCss.Append(" width:{0}; ".Replace("{0}", encode(columnDef.Width)));
                }
                if (0 < sbCss.Length)
                {
                    sbd.Append(@"style=""" + sbCss.ToString() + @""" ");
                }
                sbd.Append(" />");

                dataList.Add(sbd.ToString());
            }
            // Added even when there are no column definitions.
            dataList.Add("\n");

            // テーブルタイトル
            dataList.Add("<tr>");

            StringBuilder titleSb = new StringBuilder();
            foreach (var title in this.Titles)
            {
                // Each title is encoded, so header text is escaped on the EscapeValue path.
                titleSb.Append("<th>").Append(encode(title)).Append("</th>");

            }
            dataList.Add(titleSb.ToString());
            dataList.Add("</tr>");
            dataList.Add("\n");

            // テーブル列
            foreach (var row in this.Cells)
            {
                dataList.Add("<tr>");

                foreach (var cell in row)
                {
                    dataList.Add("<td");
                    if (0 < cell.RowSpan.Length)
                    {
                        // Rowspan comes before colspan. For example, RowSpan "2", ColSpan "3" and
                        // Value "x" give <td rowspan="2"  colspan="3" >x</td>.
                        dataList.Add(@" rowspan=""{0}"" ".Replace("{0}", encode(cell.RowSpan)));
                    }
                    if (0 < cell.ColSpan.Length)
                    {
                        dataList.Add(@" colspan=""{0}"" ".Replace("{0}", encode(cell.ColSpan)));
                    }
                    dataList.Add(">");
                    dataList.Add(encode(cell.Value));
                    dataList.Add("</td>");
                }

                dataList.Add("</tr>");
                dataList.Add("\n");
            }

            dataList.Add("</table>");
            dataList.Add("\n");

            // Joining at the end avoids repeated string concatenation while the fragments are
            // gathered.
            return string.Join("", dataList);
        }
    }
}
