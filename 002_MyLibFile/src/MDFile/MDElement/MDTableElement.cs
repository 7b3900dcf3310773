/*
 * Recognises and reads a pipe-delimited Markdown table. CanParse checks the buffered title line
 * and peeks at the next line to check that it is a format line. That format line sets the
 * per-column alignment and width, and the line is then pushed back. ParaseItem then reads the
 * titles and skips the format line. It collects data rows until a line is not wrapped in pipes.
 * ParaseItem depends on CanParse having filled ColumnDefs from the same lines. A title or cell may
 * end with a " :=" suffix whose attributes set table width and alignment or cell spans.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
namespace MyLib.File.MDFile.MDElement
{
    public class MDTableElement : IMDElement
    {
        public enum Alignment
        {
            None,

            Left,
            Center,
            Right
        }

        //--------------------------------------------------
        public int Rows { get; private set; }
        /// <summary>
        /// Count of title cells, which later rows are not checked against.
        /// </summary>
        public int Columns { get; private set; }
        /// <summary>
        /// Null until the first ParaseItem call, which creates it or clears it for reuse.
        /// </summary>
        public List<string> Titles { get; private set; }
        /// <summary>
        /// Table-level width and alignment, taken only from attributes on the first title cell.
        /// </summary>
        public GeneralStructure TableDef { get; private set; }
        /// <summary>
        /// Filled by CanParse, not by ParaseItem, so it describes the last table checked.
        /// </summary>
        public List<GeneralStructure> ColumnDefs { get; private set; }

        public List<List<GeneralStructure>> Cells { get; set; }
        
        /// <summary>
        /// A format cell must equal one of these keys exactly, with no padding. For example,
        /// "|:--|--:|" gives left and right, while "---" or " -- " rejects the table.
        /// </summary>
        private Dictionary<string, string> _columnAlignmentMapping = new Dictionary<string, string>()
        {
            { "--", "" },
            { ":--", "left" },
            { "-:-", "center" },
            { "--:", "right" }
        };

        /// <summary>
        /// The static pattern is set when the type is initialised, before any instance field
        /// initialiser runs, so the later declaration is still in effect here.
        /// </summary>
        private Regex _attrRegex = new Regex(_attrPattern);
        /// <summary>
        /// Text, one whitespace character, then ":=" and the attributes. The greedy first group
        /// splits at the last " :=", so "Name :=x" gives the value "Name" and the attributes "x".
        /// </summary>
        private static string _attrPattern = @"(?<{0}>.*)\s:=(?<{1}>.*)".Replace("{0}", GroupKey.Value).Replace("{1}", GroupKey.Attrs);

        //--------------------------------------------------
        //  MyLib.File.MDFile.MDElement.IMDElement
        //--------------------------------------------------
        public override ItemType getItemType()
        {
            return ItemType.Table;
        }

        //------------------------------------------------------------
        public override string GetValue()
        {
            // Table content is exposed through Titles and Cells rather than a single string.
            return null;
        }

        //------------------------------------------------------------
        public MDTableElement()
        {
            TableDef = new GeneralStructure();
            ColumnDefs = new List<GeneralStructure>();
        }

        //--------------------------------------------------
        public override bool CanParse(FileOperator file)
        {
            // Cleared first so each check starts fresh; a rejected table may still leave the
            // definitions that were parsed before the bad cell.
            ColumnDefs.Clear();

            bool result = IsMatch(file.BufData);
            if (result)
            {
                string temp = null;
                // ReadLine reads ahead without replacing the buffered title line; a null result at
                // the end of the file rejects the table.
                if (null != (temp = file.ReadLine()))
                {
                    if (IsMatch(temp))
                    {
                        string[] ary = TrimId(temp).Split('|');
                        foreach (string data in ary)
                        {
                            // One invalid format cell rejects the whole table.
                            if (!SetColumnDef(data))
                            {
                                result = false;
                                break;
                            }
                        }

                    }
                    else
                    {
                        result = false;
                    }
                    // The look-ahead is undone whether or not the check passed, so the format line
                    // is read again later.
                    file.UndoRead();
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }

        //--------------------------------------------------
        protected override IMDElement ParaseItem(FileOperator file, IMDElement firstElement)
        {
            // All state is reset because the instance parses each table in turn.
            TableDef.Clear();
            if (null == Titles)
            {
                Titles = new List<string>();
            }
            else
            {
                Titles.Clear();
            }

            if (null == Cells)
            {
                Cells = new List<List<GeneralStructure>>();
            }
            else
            {
                Cells.Clear();
            }

            // The outer pipes are removed before splitting, so "|A|B|" gives two titles, "A" and
            // "B", with spacing kept.
            string[] titleList = TrimId(file.BufData).Split('|');

            this.Columns = titleList.Length;
            foreach (string cell in titleList)
            {
                Titles.Add(cell);
            }

            //----------------------------------------
            //  テーブルの設定
            //----------------------------------------
            if (0 < this.Titles.Count)
            {
                // Only the first title may carry table attributes; its text is replaced by the
                // part before the marker.
                var match = _attrRegex.Match(this.Titles[0]);
                if (match.Success)
                {
                    this.Titles[0] = match.Groups[GroupKey.Value].Value;

                    var attrs = this.ParseAttrs(match.Groups[GroupKey.Attrs].Value);

                    if (attrs.ContainsKey(AttrKey.Width))
                    {
                        this.TableDef.Width = attrs[AttrKey.Width];
                    }

                    if (attrs.ContainsKey(AttrKey.Align))
                    {
                        this.TableDef.Align = attrs[AttrKey.Align];
                    }

                }
            }

            //----------------------------------------
            //  列フォーマットの行を読み飛ばし
            //----------------------------------------
            file.ReadLine();

            //----------------------------------------
            //  列データを読み込む
            //----------------------------------------
            while (file.ReadLineToBuf())
            {
                // Only lines wrapped in pipes are read as rows; the first other line is pushed
                // back for the next element. The format line was already used up by the plain
                // ReadLine call just before this loop.
                if (!IsMatch(file.BufData))
                {
                    file.UndoRead();
                    break;
                }
                List<GeneralStructure> row = new List<GeneralStructure>();

                // A cell with a " :=" suffix can set colspan and rowspan, and other cells keep
                // their raw text, including spaces.
                foreach (var column in TrimId(file.BufData).Split('|'))
                {
                    var match = _attrRegex.Match(column);

                    GeneralStructure cell = new GeneralStructure();
                    if (match.Success)
                    {
                        cell.Value = match.Groups[GroupKey.Value].Value;

                        var attrs = this.ParseAttrs(match.Groups[GroupKey.Attrs].Value);

                        if (attrs.ContainsKey(AttrKey.ColSpan))
                        {
                            cell.ColSpan = attrs[AttrKey.ColSpan];
                        }
                        if (attrs.ContainsKey(AttrKey.RowSpan))
                        {
                            cell.RowSpan = attrs[AttrKey.RowSpan];
                        }
                    }
                    else
                    {
                        cell.Value = column;
                    }
                    row.Add(cell);
                }

                Cells.Add(row);

            }
            // Counts data rows only; a title, format line and two data rows give 2.
            this.Rows = Cells.Count;

            return this;
        }

        //------------------------------------------------------------
        private string TrimId(string data)
        {
            // Drops the first and last characters. Callers have already checked with IsMatch, so
            // the string has at least two characters and both ends are pipes.
            return data.Substring(1, data.Length - 2);
        }

        //------------------------------------------------------------
        private bool IsMatch(string data)
        {
            // The line must begin and end with a pipe, so trailing whitespace makes it fail.
            return IsMatches(@"^\|.*\|$", data);
        }

        //------------------------------------------------------------
        private bool SetColumnDef(string def)
        {
            // Turns one format cell into a column definition and returns false when the cell's
            // token is not a known alignment token.
            string value = def;
            string attrsString = "";
            var match = _attrRegex.Match(def);
            if (match.Success)
            {
                // The attribute suffix is stripped before the token lookup, so ":-- :=x" is looked
                // up as ":--".
                value = match.Groups[GroupKey.Value].Value;
                attrsString = match.Groups[GroupKey.Attrs].Value;
            }

            if (!_columnAlignmentMapping.ContainsKey(value))
            {
                return false;
            }


            GeneralStructure columnDef = new GeneralStructure();

            columnDef.Align = _columnAlignmentMapping[value];

            // Only Width is taken from column attributes; alignment always comes from the token.
            if (0 < attrsString.Length)
            {
                var attrs = ParseAttrs(attrsString);

                if (attrs.ContainsKey(AttrKey.Width))
                {
                    columnDef.Width = attrs[AttrKey.Width];
                }
            }

            ColumnDefs.Add(columnDef);

            return true;
        }

    }
}
