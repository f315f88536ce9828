using System;
using System.Text.RegularExpressions;
using System.Collections.Concurrent;

namespace Awesomium.Core
{
    /// <summary>
    /// 上传元素Impl
    /// </summary>
    [ThreadSafe]
    internal class UploadElementImpl : NativeViewModel
    {
        /// <summary>
        /// 上传元素Impl
        /// </summary>
        internal UploadElementImpl(IntPtr cPtr, bool cMemoryOwn)
            : base(cPtr, cMemoryOwn, true)
        {
        }

        #region Public Properties

        /// <summary>
        /// 是否文件路径
        /// </summary>
        public bool IsFilePath
        {
            get
            {
                // Each getter calls into the native engine on every read; nothing is cached on the
                // managed side.
                return NativeMethods.UploadElement_IsFilePath(CPtr);
            }
        }

        /// <summary>
        /// 是否字节数据
        /// </summary>
        public bool IsBytes
        {
            get
            {
                return NativeMethods.UploadElement_IsBytes(CPtr);
            }
        }

        /// <summary>
        /// 字节数
        /// </summary>
        public uint NumBytes
        {
            get
            {
                return NativeMethods.UploadElement_num_bytes(CPtr);
            }
        }

        /// <summary>
        /// 字节数据
        /// </summary>
        public IntPtr Bytes
        {
            // The pointer addresses native memory that this wrapper does not copy; read at most
            // NumBytes bytes from it.
            get
            {
                return NativeMethods.UploadElement_bytes(CPtr);
            }
        }

        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath
        {
            get
            {
                return NativeMethods.UploadElement_file_path(CPtr);
            }
        }

        #endregion Public Properties
    }

    /// <summary>
    /// 通配符
    /// </summary>
    internal class Wildcard : Regex
    {
        /// <summary>
        /// Compiles a wildcard pattern ('*' any run of characters, '?' one character) into a
        /// whole-string matcher.
        /// </summary>
        /// <param name="pattern">The wildcard pattern.</param>
        /// <param name="options">The regular expression options.</param>
        public Wildcard(string pattern, RegexOptions options)
            : base(WildcardToRegex(pattern), options)
        {
        }

        /// <summary>
        /// 把一个匹配模式转换成为一个合法的正则表达式。
        /// </summary>
        /// <param name="pattern">匹配模式</param>
        /// <returns>转换后的正则表达式</returns>
        public static string WildcardToRegex(string pattern)
        {
            // Regex.Escape turns * into \* and ? into \?, so only those escaped forms are swapped
            // back; every other metacharacter stays literal. The ^ and $ anchors force a
            // whole-string match, so "a*.txt" becomes ^a.*\.txt$ and rejects "xa1.txt".
            return "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
        }
    }
}
