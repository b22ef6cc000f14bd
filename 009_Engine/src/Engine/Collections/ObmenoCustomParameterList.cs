/*
 * Keeps parameters in insertion order while treating Name as a key: both Add overloads overwrite
 * the Value of an existing entry with that name instead of appending a duplicate. Lookups
 * (ContainsParameter, GetByName, the string indexer) scan linearly and return the first match, or
 * null for a missing name. GetValue combines lookup with ObmenoCustomParameter's typed conversion
 * and falls back to a caller default. Clone rebuilds the list from per-item clones.
 */
using System.Collections.Generic;

namespace Engine.Collections
{
    /// <summary>
    /// 自訂MtsCustomParameter清單集合.
    /// </summary>
    public class ObmenoCustomParameterList : List<ObmenoCustomParameter>
    {
        /// <summary>
        /// 建構函式
        /// </summary>
        public ObmenoCustomParameterList() { }

         /// <summary>
        /// 建構函式
        /// </summary>
        /// <param name="capacity">集合容量</param>
        public ObmenoCustomParameterList(int capacity) : base(capacity) { }

        #region New Add
        /// <summary>
        /// 新增參數到的指定表單
        /// </summary>
        /// <param name="name">名稱</param>
        /// <param name="dataType">資料型態</param>
        /// <param name="val">參數值</param>
        public void Add(string name, string dataType, string val)
        {
            if (ContainsParameter(name))
            {
                // Only Value is replaced; the existing entry keeps its DataType and SubParameters,
                // so a different dataType argument has no effect.
                this[name].Value = val;
                return;
            }
            base.Add(new ObmenoCustomParameter(name, dataType, val));
        }

        /// <summary>
        /// 增加參數
        /// </summary>
        public new void Add(ObmenoCustomParameter item)
        {
            // Because this method hides List<T>.Add with new, calls made through a List<T> or
            // IList<T> reference skip the name check and can append duplicates.
            if (ContainsParameter(item.Name))
            {
                // The passed item itself is not stored; only its Value is copied into the existing
                // entry.
                this[item.Name].Value = item.Value;
                return;
            }
            base.Add(item);
        }
        #endregion

        /// <summary>
        /// 移除指定名稱的參數項目
        /// </summary>
        /// <param name="name">要移除的參數名稱 </param>
        public bool Remove(string name)
        {
            ObmenoCustomParameter o = GetByName(name);
            // Remove(o) resolves to List<T>.Remove, which removes the first equal item, here by
            // reference; returns false when no item has the name.
            return (o != null && Remove(o));
        }
        /// <summary>
        /// 檢查名稱為<paramref name="name"/>的參數是否存在
        /// </summary>
        /// <param name="name">參數名稱</param>
        /// <returns>如果參數存在則為true; 否則為false</returns>
        public bool ContainsParameter(string name)
        {
            for (int i = 0; i < this.Count; i++)
            {
                // String == is an ordinal, case-sensitive comparison, so "Port" and "port" are
                // different names.
                if (this[i].Name == name)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 取得名稱為<paramref name="name"/>的參數
        /// </summary>
        /// <param name="name">要搜尋的參數名稱</param>
        public ObmenoCustomParameter GetByName(string name)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Name == name)
                    return this[i];
            }
            return null;
        }

        /// <summary>
        /// 自訂MtsCustomParameter的索引器
        /// </summary>
        public ObmenoCustomParameter this[string name]
        {
            get
            {
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].Name == name)
                        return this[i];
                }
                return null;
            }
        }

        /// <summary>
        /// 取回指定名稱的參數的值, 如果參數不存在則回傳預設值
        /// </summary>
        /// <param name="name">名稱</param>
        /// <param name="defVal">預設值</param>
        public object GetValue(string name, object defVal)
        {
            return GetValue(name, (string)null, defVal);
        }
        /// <summary>
        /// 取回指定名稱的參數，並轉換成指定的Data type
        /// </summary>
        public object GetValue(string name, string dataType, object defVal)
        {
            ObmenoCustomParameter cp = GetByName(name);
            // A parameter that exists but has a null Value also yields defVal.
            if (cp == null || cp.Value == null)
                return defVal;
            // An explicit dataType overrides the stored DataType: GetValue("Port", "int", 0) on
            // Value "8080" returns 8080 even if DataType is "string". An unrecognised type returns
            // null, not defVal.
            if (dataType != null)
                return cp.GetRealValue(dataType);
            return cp.GetRealValue();
        }
        public ObmenoCustomParameterList Clone()
        {
            ObmenoCustomParameterList ret = new ObmenoCustomParameterList(Count);
            for (int i = 0; i < Count; i++)
                ret.Add(this[i].Clone());
            return ret;
        }
    }
}
