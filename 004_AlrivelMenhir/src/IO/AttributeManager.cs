using System.IO;

namespace Alrivel.Menhir.IO
{
    /// <summary>
    /// File attribute managed by Menhir library.
    /// Menhirライブラリが管理するファイルの属性です。
    /// </summary>
    public class AttributeManager
    {
        // Fileds

        private string _path;


        // Constructors

        /// <summary>
        /// Initialize an instance of the AttributeManager class
        /// AttributeManagerクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="path">Path.<br />パス。</param>
        public AttributeManager(string path)
        {
            // The path is not checked here; every call reads the attributes again, and a missing
            // file throws at that call.
            _path = path;
        }


        // Public methods

        /// <summary>
        /// Determine if all of the specified value exist inside file attribute.
        /// 指定した値が全てファイル属性内に存在しているか確認します。
        /// </summary>
        /// <param name="attributes">File attribute to be confirmed.<br />確認するファイル属性。</param>
        /// <returns>Returns true if the attribute is turned on.<br />属性が立っている場合はTrueを返します。</returns>
        public bool HasAll(params FileAttributes[] attributes)
        {
            // An empty or null list returns false. Without this check the empty mask would make
            // the test below true for any file.
            if (attributes == null || attributes.Length == 0) return false;
            FileAttributes attr = default(FileAttributes);

            foreach (var att in attributes)
            {
                attr |= att;
            }
            // True only if every requested bit is set. A file marked Hidden and ReadOnly gives
            // false for HasAll(Hidden, System).
            return (File.GetAttributes(_path) & attr) == attr;
        }

        /// <summary>
        /// Determine if default exist inside system file attribute.
        /// システムファイル属性内に既定値が存在しているか確認します。
        /// </summary>
        /// <returns>Returns true if the attribute is turned on.<br />属性が立っている場合はTrueを返します。</returns>
        public bool HasAnySystem()
        {
            // True if any one of these flags is set on the file.
            return HasAny(FileAttributes.Hidden | FileAttributes.System | FileAttributes.Temporary | FileAttributes.SparseFile | FileAttributes.ReparsePoint | FileAttributes.Offline);
        }

        /// <summary>
        /// Determine if any of the specified value exist inside file attribute.
        /// 指定した値がどれかが全てファイル属性内に存在しているかを確認します。
        /// </summary>
        /// <param name="attributes">File attribute to be confirmed.<br />確認するファイル属性。</param>
        /// <returns>Returns true if the attribute is turned on.<br />属性が立っている場合はTrueを返します。</returns>
        public bool HasAny(params FileAttributes[] attributes)
        {
            if (attributes == null || attributes.Length == 0) return false;
            FileAttributes attr = default(FileAttributes);

            foreach (var att in attributes)
            {
                attr |= att;
            }
            // True if at least one requested bit is set. A file marked Hidden gives true for
            // HasAny(Hidden, System).
            return (File.GetAttributes(_path) & attr) != 0;
        }

        /// <summary>
        /// Add the specified value to file attribute.
        /// 指定した値をファイル属性に追加します。
        /// </summary>
        /// <param name="attributes">File attribute to be added.<br />追加するファイル属性。</param>
        public void Add(params FileAttributes[] attributes)
        {
            // An empty list builds a zero mask, so the file is left unchanged.
            FileAttributes attr = default(FileAttributes);
            foreach (var att in attributes)
            {
                attr |= att;
            }

            FileAttributes current = File.GetAttributes(_path);
            FileAttributes result = current | attr;
            // Writing only on a real change avoids touching a file that already has the flags.
            if (result != current)
                File.SetAttributes(_path, result);
        }

        /// <summary>
        /// Remove the specified value from file attribute.
        /// 指定した値をファイル属性から削除します。
        /// </summary>
        /// <param name="attributes">File attribute to be removed.<br />削除するファイル属性。</param>
        public void Remove(params FileAttributes[] attributes)
        {
            FileAttributes current = File.GetAttributes(_path);
            FileAttributes result = current;
            foreach (var att in attributes)
            {
                // A flag is cleared only when all of its bits are set. XOR on a flag that is not
                // set would turn it on, so Remove(ReadOnly) on a writable file must leave it
                // unchanged.
                if ((result & att) == att)
                {
                    result ^= att;
                }
            }
            if (result != current)
                File.SetAttributes(_path, result);
        }
    }
}
