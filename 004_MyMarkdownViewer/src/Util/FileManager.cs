/*
 * Prepares Markdown files, packed archives and HTML views for display, and records converted
 * output and unpacked folders in database tables so that unchanged sources can be reused. One
 * shared instance holds one callback per kind of work. Each public Prepare method stores its
 * callback and then runs the matching task directly, and the task reports its result through that
 * callback. Markdown is converted by PrepareMDFileTask into a cache file. PrepareHTMLFileTask then
 * joins that cache file behind a shared head file to make a viewable page, while
 * PrepareMMVFileTask unpacks archives into a folder under PathInfo.ExpandDir.
 */
using MyLib.File;
using MyLib.Util;
using MyLib.WF.Component;
using MyMarkdownViewer.Data;
using System;
using System.Collections.Generic;
using System.IO;

namespace MyMarkdownViewer.Util
{
    /// <summary>
    /// ファイル操作群クラス
    /// </summary>
    public class FileManager
    {
        // 準備完了デリゲート宣言
        public delegate void OnPreparedMDFile(bool result, FileOperator mdFile, FileOperator cacheFile);
        public delegate void OnPreparedHTMLFile(bool result, FileOperator htmlFile);
        public delegate void OnPreparedDirectory(bool result, DirectoryOperator directory);

        // 準備完了デリゲート
        private event OnPreparedMDFile _onPreparedMDFile = null;
        /// <summary>
        /// Each Prepare call replaces the matching field, so a task invokes the callback from the
        /// most recent call. All callers share these fields through the single instance.
        /// </summary>
        public OnPreparedHTMLFile _onPreparedHTMLFile = null;
        private OnPreparedDirectory _onPreparedDirectory = null;
        
        // シングルトン
        private static FileManager _fileManager = null;

        /// <summary>
        /// ファイルタイプ
        /// </summary>
        public enum FileType
        {
            MarkdownFile = 0,
            MarkdownArchive,
            Directory,
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private FileManager() { }

        /// <summary>
        /// インスタンス取得
        /// </summary>
        public static FileManager GetInstance()
        {
            // The instance is created on the first call and returned to every later caller.
            if (_fileManager == null)
            {
                _fileManager = new FileManager();
            }

            return _fileManager;
        }

        /// <summary>
        /// Markdownのファイルを非同期で準備する
        /// </summary>
        /// <param name="mdFile"></param>
        /// <param name="callback"></param>
        public void PrepareMDFileAsynch(FileOperator mdFile, OnPreparedMDFile callback)
        {
            // The task runs inside this call, so the callback is invoked before this method
            // returns rather than at some later time.
            this._onPreparedMDFile = callback;

            this.PrepareMDFileTask(mdFile);
        }

        /// <summary>
        /// MMVファイルを非同期で準備する
        /// </summary>
        /// <param name="form"></param>
        /// <param name="mmvFile"></param>
        /// <param name="callback"></param>
        public void PrepareMMVFileAsynch(FormEx form, FileOperator mmvFile, OnPreparedDirectory callback)
        {
            this._onPreparedDirectory = callback;

            this.PrepareMMVFileTask(form, mmvFile);
        }

        /// <summary>
        /// HTMLのファイルを非同期で準備する
        /// </summary>
        /// <param name="mdFile"></param>
        /// <param name="cacheFile"></param>
        /// <param name="callback"></param>
        public void PrepareHTMLFileAsynch(FormEx form, FileOperator mdFile, FileOperator cacheFile, OnPreparedHTMLFile callback)
        {
            this._onPreparedHTMLFile = callback;

            this.PrepareHTMLFileTask(form, mdFile, cacheFile);
        }

        /// <summary>
        /// ヘッダファイルを作成する
        /// </summary>
        /// <param name="cssList"></param>
        public void CreateHead(List<string> cssList)
        {
            FileOperator headFile = new FileOperator(PathInfo.HeadFile);
            // The old head is removed first so that no links from an earlier CSS list remain.
            headFile.Delete();
            headFile.OpenForWrite();

            // HTMLヘッダ
            headFile.WriteLine("<html lang=\"ja\">");
            headFile.WriteLine("<head>");
            headFile.WriteLine("<meta charset=\"UTF-8\">");
            headFile.WriteLine("<meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge, chrome=1\">");

            // リンク
            string link = "<link rel=\"stylesheet\" type=\"text/css\" href=\"{0}\" />";
            // Example: the list {"a.css", "b.css"} gives two link lines, with href a.css and href
            // b.css. An empty list gives a head with only the meta lines.
            for (int i = 0; i < cssList.Count; i++)
            {
                headFile.WriteLine(link.Replace("{0}", cssList[i]));
            }

            headFile.WriteLine("</head>");
            // The file ends after the head element, and PrepareHTMLFileTask appends the cache file
            // after it.
            headFile.Close();
        }

        /// <summary>
        /// Markdonwのファイルを準備する処理
        /// </summary>
        /// <param name="mdFile"></param>
        private void PrepareMDFileTask(FileOperator mdFile)
        {
            FileOperator cacheFile = null;
            // With a value of 0 a cached file is never treated as valid, and the whole cache
            // folder is removed after each insert.
            int MaxCacheCount = AppSettingsData.GetInstance().MaxCacheCount;
            using (CacheDataTable cacheData = new CacheDataTable())
            {
                try
                {
                    // データベース初期化
                    cacheData.InitializeMember();
                    cacheData.OpenDatabase();
                    // The transaction is committed only on the path that writes a record. On every
                    // other path the rollback in finally discards it.
                    cacheData.BeginTrans();

                    // Files inside a folder that holds an unpacked archive get no table row. Their
                    // cache is a dot-prefixed .tmp file in their own folder, and no commit happens
                    // for them.
                    if (mdFile.FilePath.StartsWith(PathInfo.ExpandDir))
                    {
                        // 展開元の場合はキャッシュ管理しない
                        cacheFile = new FileOperator(mdFile.FileDir + @"\." + this.GetCacheFileName(mdFile));
                        if (cacheFile.Exists())
                        {
                            // An existing cache file is returned without conversion, and the
                            // finally block still runs.
                            this._onPreparedMDFile(true, mdFile, cacheFile);
                            return;
                        }
                    }
                    else
                    {
                        // 該当レコードをクエリー
                        if (!cacheData.SelectBySource(mdFile.FilePath))
                        {
                            // A failed query is reported as false with both files null.
                            this._onPreparedMDFile(false, null, null);
                            return;
                        }

                        if (cacheData.Read())
                        {
                            // キャッシュファイルを取得
                            cacheFile = new FileOperator(cacheData.Cache);

                            // キャッシュ有効ならばキャッシュを返す
                            if (0 < MaxCacheCount &&
                                mdFile.LastWriteTimeString.Equals(cacheData.LastWriteTime))
                            {
                                // The cache is reused only when caching is on and the stored
                                // last-write-time string matches the source's current one.
                                this._onPreparedMDFile(true, mdFile, cacheFile);
                                return;
                            }
                            // キャッシュ無効
                            else
                            {
                                // A stale entry loses both its file and its row, but its path is
                                // kept so the new row and the conversion reuse it.
                                cacheFile.Delete();
                                cacheData.DeleteBySource(mdFile.FilePath);
                            }
                        }
                        else
                        {
                            // キャッシュファイル作成
                            cacheFile = new FileOperator(PathInfo.CacheDir + @"\" + GetCacheFileName(mdFile));
                            // The parent folder is created so that the converter can write there.
                            cacheFile.GetParendDir().Create();
                        }

                        // データベースに値を保存
                        cacheData.Source = mdFile.FilePath;
                        cacheData.Type = CacheDataTable.FileType.Markdown;
                        cacheData.LastWriteTime = mdFile.LastWriteTimeString;
                        cacheData.Cache = cacheFile.FilePath;
                        cacheData.Modified = DateTime.Now.ToString(Format.Date);
                        // Created is kept from the row that was read. For a new row, where Created
                        // is empty, it takes the Modified value.
                        if (cacheData.Created.Length == 0)
                        {
                            cacheData.Created = cacheData.Modified;
                        }
                        cacheData.Insert();

                        // 要素数オーバー部分は削除する
                        Tuple<bool, List<string>> ret = cacheData.DeleteByCount(MaxCacheCount);
                        // DeleteByCount trims the table to MaxCacheCount and returns the cache
                        // paths of the rows it removed. With a limit of 0, the whole cache folder
                        // is deleted instead.
                        if (MaxCacheCount == 0)
                        {
                            new DirectoryOperator(PathInfo.CacheDir).Delete();
                        }
                        else
                        {
                            if (ret.Item1)
                            {
                                foreach (string s in ret.Item2)
                                {
                                    new FileOperator(s).Delete();
                                }
                            }
                        }

                        // トランザクションコミット
                        cacheData.CommitTrans();
                    }

                    // Markdonwファイルを解析する    
                    MdFileConverter converter = new MdFileConverter();
                    // This step is reached for stale and new entries, and for files inside
                    // unpacked folders that have no cache file yet. It writes the output to the
                    // cache file's path.
                    converter.convert(mdFile.FilePath, cacheFile.FilePath);
                }
                catch (Exception e)
                {
                    // The callbacks above are also called inside the try. An exception thrown by
                    // one of them lands here and leads to a second call with false.
                    LogUtil.Critical(e);

                    cacheData?.RollbackTrans();

                    this._onPreparedMDFile(false, null, null);

                    return;
                }
                finally
                {
                    cacheData?.RollbackTrans();
                }
            }

            // Success is reported only after the table has been disposed.
            this._onPreparedMDFile(true, mdFile, cacheFile);
        }

        /// <summary>
        /// HTMLのファイルを準備する処理
        /// </summary>
        /// <param name="form"></param>
        /// <param name="mdFile"></param>
        /// <param name="cacheFile"></param>
        private void PrepareHTMLFileTask(FormEx form, FileOperator mdFile, FileOperator cacheFile)
        {
            try
            {
                // ヘッダファイル
                FileOperator headFile = new FileOperator(PathInfo.HeadFile);
                // The head is built only when it is missing. A changed CSS group reaches new views
                // only after CreateHead runs again.
                if (!headFile.Exists())
                {
                    int cssGroupId = AppSettingsData.GetInstance().CurrentCssGroupId;
                    List<string> cssList = null;
                    // A negative group id gives an empty list, and so a head with no stylesheet
                    // links.
                    if (0 <= cssGroupId)
                    {
                        using (CssGroupItemTable cssGroupItem = new CssGroupItemTable())
                        {
                            cssList = cssGroupItem.GetCssList(cssGroupId);
                        }
                    }
                    else
                    {
                        cssList = new List<string>();
                    }

                    this.CreateHead(cssList);
                }

                // ヘッダファイルとキャッシュファイルを結合する
                FileOperator viewFile = new FileOperator(mdFile.FileDir + @"\~$" + mdFile.NameWithoutExtension + ".htm");
                // The view sits beside the source. Example: C:\docs\a.md gives C:\docs\~$a.htm,
                // which is rebuilt on every call from the head followed by the cache file.
                if (viewFile.Exists())
                {
                    viewFile.Delete();
                }
                viewFile.MergeFiles(headFile, cacheFile);

                // The result and view file go through form.Invoke. On failure the file is null.
                form.Invoke(this._onPreparedHTMLFile, true, viewFile);
            }
            catch (Exception e)
            {
                LogUtil.Critical(e);

                form.Invoke(this._onPreparedHTMLFile, false, null);
            }
        }

        /// <summary>
        /// MMVのファイルを準備する処理
        /// </summary>
        /// <param name="form"></param>
        /// <param name="mmvFile"></param>
        private void PrepareMMVFileTask(FormEx form, FileOperator mmvFile)
        {
            DirectoryOperator mmvDir = null;

            using (ExpandDataTable expandData = new ExpandDataTable())
            {
                // This task has no catch, so an exception here goes up to the caller of
                // PrepareMMVFileAsynch with no callback.
                expandData.OpenDatabase();

                // An archive counts as known only if the query succeeds and returns a row.
                if (expandData.SelectBySource(mmvFile.FilePath) && expandData.Read())
                {
                    mmvDir = new DirectoryOperator(expandData.ExpandDir);

                    // ファイルが更新されていない場合は展開済みディレクトリを返す
                    if (mmvDir.Exists() &&
                        mmvFile.LastWriteTimeString.Equals(expandData.LastWriteTime))
                    {
                        // The unpacked folder is reused while it still exists and the archive's
                        // write time is unchanged.
                        form.Invoke(this._onPreparedDirectory, true, mmvDir);
                        return;
                    }

                    // A stale folder and its row are removed, and the same path is created again
                    // below.
                    mmvDir.Delete();
                    expandData.DeleteBySource(mmvFile.FilePath);
                }
                else
                {
                    // A new archive gets a folder under ExpandDir named after the current time.
                    mmvDir = new DirectoryOperator(PathInfo.ExpandDir + @"\" + DateTime.Now.ToString(Format.Date));
                }

                mmvDir.Create();

                // 展開
                ZipOperator zip = new ZipOperator(mmvFile);
                // A failed extraction is reported with the folder, and no row is written for it.
                if (!zip.Extract(mmvDir))
                {
                    form.Invoke(this._onPreparedDirectory, false, mmvDir);
                    return;
                }

                // データベースに登録
                expandData.Source = mmvFile.FilePath;
                expandData.LastWriteTime = mmvFile.LastWriteTimeString;
                expandData.ExpandDir = mmvDir.FilePath;
                // Created survives from an earlier row and is set only when empty.
                if (string.IsNullOrEmpty(expandData.Created))
                {
                    expandData.Created = DateTime.Now.ToString(Format.Date);
                }
                expandData.Modified = DateTime.Now.ToString(Format.Date);
                expandData.Insert();

                // キャッシュファイルの数が制限値以上ならば削除する
                var response = expandData.DeleteByCount(AppSettingsData.GetInstance().MaxExpandCount);
                // The table is trimmed to MaxExpandCount, and the folders of the dropped rows are
                // deleted.
                if (response.Item1)
                {
                    foreach (string s in response.Item2)
                    {
                        new DirectoryOperator(s).Delete();
                    }
                }

                form.Invoke(this._onPreparedDirectory, true, mmvDir);
            }
        }

        /// <summary>
        /// Cacheファイル名を取得する
        /// </summary>
        /// <param name="file"></param>
        private string GetCacheFileName(FileOperator file)
        {
            // The name comes from the current time formatted with Format.Date, plus ".tmp". Calls
            // that produce the same formatted value get the same name.
            return DateTime.Now.ToString(Format.Date) + ".tmp";
        }
    }
}
