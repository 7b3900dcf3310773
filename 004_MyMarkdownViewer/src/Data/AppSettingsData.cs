/*
 * Keeps the viewer's settings in one shared object that is created lazily. The first GetInstance
 * call loads it from the settings file through the base class's XML loader. If that yields null,
 * it builds an object with fixed defaults instead. Later calls return the same object, and Save
 * writes its current values back to the same file.
 */
using MyLib.Data;
using MyMarkdownViewer.Util;

namespace MyMarkdownViewer.Data {
    public class AppSettingsData : AppData {

        static AppSettingsData _appSettingsData;

        #region profile

        public int MaxCacheCount { get; set; }
        public int MaxExpandCount { get; set; }
        public int MaxRecentFilesCount { get; set; }
        public int CurrentCssGroupId { get; set; }
        public bool ShowSidebar { get; set; }
        public bool ShowStatusbar { get; set; }
        public bool ShowHiddenFolder { get; set; }
        public bool HTMLEscape { get; set; }

        #endregion

        AppSettingsData() { }

        public static AppSettingsData GetInstance() {
            if(_appSettingsData == null) {
                _appSettingsData = (AppSettingsData)AppSettingsData.LoadFromXml(PathInfo.SettingFile, typeof(AppSettingsData));
                // The defaults exist only in memory until Save is called, so the file is not
                // written on a load that returns null.
                if(_appSettingsData == null) {
                    _appSettingsData = new AppSettingsData();
                    _appSettingsData.MaxCacheCount = 30;
                    _appSettingsData.MaxExpandCount = 30;
                    _appSettingsData.MaxRecentFilesCount = 5;
                    _appSettingsData.CurrentCssGroupId = -1;
                    _appSettingsData.ShowSidebar = true;
                    _appSettingsData.ShowStatusbar = true;
                    _appSettingsData.ShowHiddenFolder = false;
                    _appSettingsData.HTMLEscape = true;
                }
            }
            return _appSettingsData;
        }

        public void Save() {
            AppSettingsData.SaveToXml(PathInfo.SettingFile, this);
        }

    }
}
