// Prism の代替（スタブ）：Prism.Common のうち、ダイアログのパラメータを格納するクラスだけ。
using System.Collections;

namespace Prism.Common
{
    /// <summary>
    /// キーと値の組を格納するパラメータ（コレクション初期化子で設定できます）
    /// </summary>
    public class ParameterCollection : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly Dictionary<string, object> entries = new();

        public void Add(string key, object value)
        {
            // A repeated key throws here, whereas Prism keeps its entries in a list and accepts
            // duplicates.
            entries.Add(key, value);
        }

        public bool ContainsKey(string key)
        {
            return entries.ContainsKey(key);
        }

        public T GetValue<T>(string key)
        {
            return (T)entries[key];
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
