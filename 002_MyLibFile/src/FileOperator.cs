/*
 * Wraps a single file path for reading and writing text, with a short replay buffer that lets a
 * parser look ahead and step back. After OpenForRead, ReadLine pulls lines from the stream and
 * pushes each one to the front of _histories, keeping the newest five. UndoRead moves _historyLine
 * back into that list, and the next ReadLine calls replay those lines before the stream is touched
 * again; CurrentLine follows both directions. OpenForWrite and WriteLine write a fresh file, while
 * Combine, MergeFiles and Delete work on whole files without opening the object. Close or Dispose
 * releases whatever reader or writer is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using MyLib.File;
using MyLib.Util;
using MyLib.UserException;


namespace MyLib.File
{
    public class FileOperator : FileUtil, IDisposable
    {
        /// <summary>
        /// 履歴最大数
        /// </summary>
        private const int maxHistoryCount = 5;

        /// <summary>
        /// オープンモード
        /// </summary>
        public enum OpenMode
        {
            /// <summary>
            /// Read
            /// </summary>
            Read,

            /// <summary>
            /// Write
            /// </summary>
            Write,
        }

        /// <summary>
        /// ファイル判定
        /// </summary>
        public override bool IsFile { get { return true; } }

        /// <summary>
        /// ディレクトリ判定
        /// </summary>
        public override bool IsDirectory { get { return false; } }

        /// <summary>
        /// ファイル名
        /// </summary>
        public override string Name { get { return System.IO.Path.GetFileName(FilePath); } }

        /// <summary>
        /// 拡張子
        /// </summary>
        public override string Extension
        {
            get {
                // For "Report.TXT", GetExtension gives ".TXT", which becomes "txt"; a name without
                // an extension gives an empty string, which is returned unchanged.
                string extension = System.IO.Path.GetExtension(FilePath).ToLower();
                if (0 < extension.Length) {
                    extension = extension.Substring( 1 );
                }
                return extension;
            }
        }

        /// <summary>
        /// 拡張子なしファイル名
        /// </summary>
        public string NameWithoutExtension { get { return System.IO.Path.GetFileNameWithoutExtension(FilePath); } }

        /// <summary>
        /// ファイルの配置されているフォルダ
        /// </summary>
        public string FileDir
        {
            get {
                string result = System.IO.Path.GetDirectoryName(FilePath);
                // GetDirectoryName keeps a trailing separator only for a root such as "C:\", which
                // this trim turns into "C:".
                if(result.EndsWith("\\")) {
                    result = result.Substring(0, result.Length - 1);
                }
                return result;
            }
        }

        /// <summary>
        /// EOF
        /// </summary>
        public bool Eof
        {
            get
            {
                // ReadのOPENしていない場合
                if(_reader == null) {
                    // A file that was never opened for reading, or was already closed, reports end
                    // of file.
                    return true;
                }

                // 履歴の表示中はEOF判定しない
                if(_historyLine < 0) {
                    // While _historyLine is 0 or more, lines are still waiting to be replayed from
                    // history, so the stream position says nothing about the end; only in stream
                    // mode does Peek decide.
                    return (_reader.Peek() < 0);
                }

                return false;
            }
        }

        /// <summary>
        /// 読み込み行バッファ
        /// </summary>
        public string BufData { get; private set; }

        /// <summary>
        /// 現状の行数
        /// </summary>
        public int CurrentLine { get; private set; }

        /// <summary>
        /// 破棄
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// 読み込みファイル
        /// </summary>
        private StreamReader _reader = null;

        /// <summary>
        /// 書き込みファイル
        /// </summary>
        private StreamWriter _writer = null;

        /// <summary>
        /// 開いているファイルストリーム
        /// </summary>
        private FileStream _fileStream = null;
        
        /// <summary>
        /// 読み込みバッファ
        /// </summary>
        private List<string> _histories = new List<string>();

        /// <summary>
        /// 現在の履歴行
        /// </summary>
        private int _historyLine = -1;



        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="path">ファイルのパス</param>
        public FileOperator(string path)
        {
            Init(path);
        }

        /// <summary>
        /// オープンした状態で初期化
        /// </summary>
        /// <param name="path"></param>
        public FileOperator(string path, OpenMode mode)
        {
            Init(path);
            // The file is opened at once as UTF-8, so the object is ready for ReadLine or
            // WriteLine.
            switch(mode) {
                case OpenMode.Read:
                OpenForRead();
                break;

                case OpenMode.Write:
                OpenForWrite();
                break;
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="path">ファイルパス</param>
        private void Init(string path)
        {
            // Clearing the history and setting _historyLine to -1 puts the object in stream mode,
            // where ReadLine takes lines from the file rather than from history.
            _histories.Clear();
            _historyLine = -1;

            this.FilePath = path;
            // GetLastWriteTime does not throw for a missing file, so a FileOperator can be made
            // for a file that OpenForWrite will create.
            this.LastWriteTime = System.IO.File.GetLastWriteTime(path);

        }

        /// <summary>
        /// 終了処理
        /// </summary>
        ~FileOperator()
        {
            // This runs only when Dispose was never called, because Dispose suppresses
            // finalization.
            Dispose(false);
        }

        /// <summary>
        /// ファイル有無の確認
        /// </summary>
        /// <returns>判定結果</returns>
        public override bool Exists()
        {
            return System.IO.File.Exists(FilePath);
        }

        /// <summary>
        /// 親ディレクトリを取得
        /// </summary>
        /// <returns>親ディレクトリ</returns>
        public DirectoryOperator GetParendDir()
        {
            return new DirectoryOperator(FileDir);
        }


        // --------------------------------------------------------
        // 破棄処理
        // --------------------------------------------------------
        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after the explicit call keeps the finalizer from running
            // Dispose a second time.
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// OpenForRead
        /// </summary>
        public void OpenForRead()
        {
            this.OpenForRead(Encoding.UTF8);
        }

        /// <summary>
        /// OpenForRead
        /// </summary>
        /// <param name="encoding"></param>
        public void OpenForRead(Encoding encoding)
        {
            // The StreamReader takes over the FileStream, so disposing the reader in Close also
            // closes the file.
            _fileStream = System.IO.File.OpenRead(FilePath);
            _reader = new StreamReader(_fileStream, encoding);
        }

        /// <summary>
        /// OpenForWrite
        /// </summary>
        public void OpenForWrite()
        {
            this.OpenForWrite(Encoding.UTF8);
        }

        /// <summary>
        /// OpenForWrite
        /// </summary>
        /// <param name="encoding"></param>
        public void OpenForWrite(Encoding encoding)
        {
            // The folder is created first because StreamWriter does not create missing folders. A
            // failure here is only logged, and if the folder still does not exist, the
            // StreamWriter below throws.
            if(!Directory.Exists(FileDir)) {
                try {
                    Directory.CreateDirectory(FileDir);
                }
                catch(Exception err) {
                    MyLib.Util.LogUtil.Critical(err);
                }
            }
            // Append is false, so an existing file is truncated and rewritten from the start.
            _writer = new StreamWriter(this.FilePath, false, encoding);
        }

        /// <summary>
        /// 閉じる
        /// </summary>
        public void Close()
        {
            // Both handles are set to null after disposal, so Close can be called any number of
            // times and Eof reports true afterwards.
            if(_reader != null) {
                _reader.Dispose();
                _reader = null;
            }

            if(_writer != null) {
                _writer.Dispose();
                _writer = null;
            }
        }


        /// <summary>
        /// ファイルの結合
        /// </summary>
        /// <param name="files"></param>
        public void Combine(params string[] files)
        {
            // The target is overwritten, and the lines of each source are copied in argument
            // order, with UTF-8 on both sides. WriteLine adds a line break after every line, so
            // the next source always starts on a new line. With no sources the target is left as
            // an empty file.
            using(var writer = new StreamWriter(FilePath, false, Encoding.UTF8))
            {
                foreach (var file in files)
                {
                    using (var reader = new StreamReader(file, Encoding.UTF8))
                    {
                        while(0 <= reader.Peek()) {
                            writer.WriteLine(reader.ReadLine());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ReadLine
        /// </summary>
        /// <returns>データ</returns>
        public string ReadLine()
        {
            // ReadLine needs OpenForRead first, because in stream mode it uses _reader directly.
            // data stays null at the end of the stream. CurrentLine rises on every call, including
            // a replay and a read that returns null.
            string data = null;

            // -1の場合は通常モード
            if(-1 == _historyLine) {

                // EOFでなければ読む
                if(0 <= _reader.Peek()) {
                    // Trace: after reading A, B and C, the history is [C, B, A]; the newest line
                    // is always at index 0.
                    data = _reader.ReadLine();

                    // 履歴格納
                    _histories.Insert(0, data);

                    // 履歴最大数を越えた場合は削除
                    if(maxHistoryCount < _histories.Count) {
                        // When a sixth line arrives, the oldest is dropped, so at most five lines
                        // can be stepped back over.
                        _histories.RemoveAt(_histories.Count - 1);
                    }
                }

                // もう読み込めない
                else {
                    // At the end a null is pushed instead, so undoing this failed read makes the
                    // next ReadLine replay null and report the end again.
                    _histories.Insert(0, null);
                }
            }

            // 未読込の行は履歴から返す
            else {
                // _historyLine points at the oldest line not yet re-read, and counting down walks
                // toward index 0, the newest. With [C, B, A] and two undos, _historyLine is 1, so
                // B and then C are returned, and at -1 stream reading resumes. Replayed lines are
                // not pushed again.
                data = _histories[_historyLine];
                _historyLine--;
            }

            // 読み込んだ行数
            CurrentLine++;

            return data;
        }

        /// <summary>
        /// 一行読み込んだ結果を返す
        /// </summary>
        /// <returns>true EOFではない false EOF</returns>
        public bool ReadLineToBuf()
        {
            // BufData holds the line that the Markdown elements examine. Plain ReadLine leaves it
            // untouched, which lets an element peek at the next line without losing the current
            // one. An empty line still returns true; only the end of the file returns false.
            BufData =  ReadLine();
            return (BufData != null);
        }

        /// <summary>
        /// ファイルへ書き込み
        /// </summary>
        /// <param name="value">書き込む値</param>
        public void WriteLine(string value)
        {
            // Requires OpenForWrite first; the output is buffered by the StreamWriter until Close
            // or Dispose disposes it.
            _writer.WriteLine(value);
        }

        /// <summary>
        /// 読み込みを巻き戻し
        /// </summary>
        /// <returns>処理結果 true:戻せた false:戻せなかった</returns>
        public bool UndoRead()
        {
            // 5回以上戻せない
            if (maxHistoryCount <= _historyLine + 1 || _histories.Count <= _historyLine + 1) {
                // _historyLine can climb to 4 at most, matching the five lines kept, and never past
                // the lines read so far, so a further undo without a ReadLine between returns
                // false and changes nothing. On success CurrentLine drops by one, and the replay
                // that follows raises it again.
                return false;
            }

            // 戻し可能である
            _historyLine++;

            // 戻しに伴い現在の行数も戻す
            CurrentLine--;
            
            return true;
        }

        /// <summary>
        /// ファイル削除
        /// </summary>
        public void Delete()
        {
            // A missing file is skipped, so Delete can be called whether or not the file exists.
            if(System.IO.File.Exists(FilePath)) {
                System.IO.File.Delete(FilePath);
            }
        }

        /// <summary>
        /// ファイル結合(コマンド利用)
        /// </summary>
        /// <param name="src1"></param>
        /// <param name="src2"></param>
        public void MergeFiles(FileOperator src1, FileOperator src2)
        {
            // copy /b appends the bytes of src2 after those of src1 and writes the result to this
            // object's path without treating the content as text. Each path is quoted, so paths
            // containing spaces work.
            var command = string.Format( "copy /b \"{0}\"+\"{1}\" \"{2}\"",
                                         src1.FilePath, src2.FilePath, this.FilePath );
            MyLibUtil.RunDosCommand( command );
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        /// <param name="isDisposing"></param>
        protected virtual void Dispose(bool isDisposing)
        {
            // Close runs before the disposed check, so every explicit call releases any reader or
            // writer opened since the last one. The finalizer leaves them to their own finalizers.
            if(isDisposing) {
                this.Close();
            }

            if(_disposed) {
                return;
            }

            if(isDisposing) {
                // dispose managed resources
            }

            _disposed = true;
        }

        /// <summary>
        /// ファイル情報を更新
        /// </summary>
        public void UpdateFileInfo()
        {
            // LastWriteTime is read only when the object is constructed, so call this after
            // writing to refresh it.
            LastWriteTime = System.IO.File.GetLastWriteTime(FilePath);
        }
    }
}
