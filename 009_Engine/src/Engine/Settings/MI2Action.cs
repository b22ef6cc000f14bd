using System;

namespace Engine.Settings
{
    /// <summary>
    /// 描述一個Action項目
    /// </summary>
    public class MI2Action
    {
        /// <summary>
        /// Action執行時機的列舉定義
        /// </summary>
        public enum ActionTypes
        {
            /// <summary>
            /// 進, 出場作業數據完成後
            /// </summary>
            AfterRecordIsCompleted,
            /// <summary>
            /// 媒材刪除完成後
            /// </summary>
            AfterRecordIsDeleted,
            /// <summary>
            /// 媒材傳送作業完成後
            /// </summary>
            AfterRecordIsTransfered,
            /// <summary>
            /// 未預期的例外發生時
            /// </summary>
            UnhandledException,
            /// <summary>
            /// Runs a program
            /// </summary>
            Execute,
            /// <summary>
            /// Sets metadata
            /// </summary>
            SetMetadata,
            /// <summary>
            /// Copies the file
            /// </summary>
            CopyFile,
            /// <summary>
            /// Moves the file
            /// </summary>
            MoveFile
        }

        /// <summary>
        /// 取得/設定Action項目的GUID
        /// </summary>
        public string GUID { get; set; }
        /// <summary>
        /// 取得/設定Action項目執行時機
        /// </summary>
        public ActionTypes ActionType { get; set; }
        /// <summary>
        /// 取得/設定Action項目的顯示名稱
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 取得/設定本動作是否有阻擋性質, if true, then 當本動作處理中時拒絕下一個動作的觸發之進行
        /// </summary>
        public bool Block { get; set; }
        /// <summary>
        /// 取得/設定應用程式完整路徑
        /// </summary>
        public string Program { get; set; }
        /// <summary>
        /// 取得/設定應用程式的命令參數
        /// </summary>
        public string Parameters { get; set; }

        /// <summary>
        /// 建構函式
        /// </summary>
        public MI2Action ()
        {
            // Each new action gets a unique GUID, which is its sole identity for Equals.
            GUID = Guid.NewGuid().ToString();

            // Empty strings rather than null, so display and editing code can use these values
            // directly.
            ActionType = ActionTypes.AfterRecordIsCompleted;
            Name = "";
            Program = "";
            Parameters = "";
        }
        public override string ToString()
        {
            return Name;
        }
        public MI2Action Clone()
        {
            // The shallow copy keeps the GUID, so a clone compares equal to its source.
            return (MI2Action)this.MemberwiseClone();
        }
        /// <summary>
        /// Copies everything except GUID, so the target keeps its own identity.
        /// </summary>
        public void CopyTo(MI2Action other)
        {
            other.ActionType = this.ActionType;
            other.Name = this.Name;
            other.Block = this.Block;
            other.Program = this.Program;
            other.Parameters = this.Parameters;
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (object.ReferenceEquals(this, obj))
                return true;
            MI2Action other = obj as MI2Action;
            if (other == null)
                return false;
            // Two actions are equal when their GUIDs match, even if all other fields differ.
            return other.GUID == this.GUID;
        }
    }       // end class MI2Action
}
