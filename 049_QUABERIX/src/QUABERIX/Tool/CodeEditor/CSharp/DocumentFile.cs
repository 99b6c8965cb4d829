/*
 * Defines two Model-derived data types for C# documents. DocumentContent has no members of its
 * own, and DocumentFile holds a file path, its code text and a read-only list of error items. Each
 * DocumentFile setter stores its value through Model.SetProperty, which raises PropertyChanged
 * only when the new value differs from the old one, so listeners hear only real changes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CodeActions;
using Microsoft.CodeAnalysis.CodeRefactorings;
using Microsoft.CodeAnalysis.Diagnostics;
using Microsoft.CodeAnalysis.Host;
using Microsoft.CodeAnalysis.Options;
using static System.Linq.Enumerable;
using static System.Runtime.InteropServices.Marshal;

namespace QUABERIX.Tool.CodeEditor.CSharp
{
    /// <summary>
    /// Content of a document file.
    /// </summary>
    public class DocumentContent : Model
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DocumentContent()
        {
        }
    }

    /// <summary>
    /// C# document file.
    /// </summary>
    public class DocumentFile : Model
    {
        private string fileName;
        private string code;
        /// <summary>
        /// Starts as an empty array rather than null, so readers can enumerate ErrorList before any
        /// errors are assigned.
        /// </summary>
        private IReadOnlyList<ErrorListItem> errorList = new ErrorListItem[0];

        /// <summary>
        /// A <see cref="DocumentFile"/> class constructor. 
        /// </summary>
        /// <param name="fileName">File Path</param>
        /// <param name="code">Code </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DocumentFile(string fileName, string code)
        {
            // fileName is written directly, so no event fires for it, while Code goes through its
            // setter; no handler can be attached yet, so any event raised here reaches nobody.
            this.fileName = fileName;
            Code = code;
        }

        /// <summary>
        /// File Path
        /// </summary>
        public string FileName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return fileName;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _ = SetProperty(ref this.fileName, value);
            }
        }

        /// <summary>
        /// Code 
        /// </summary>
        public string Code
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return code;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _ = SetProperty(ref this.code, value);
            }
        }

        /// <summary>
        /// Error List
        /// </summary>
        public IReadOnlyList<ErrorListItem> ErrorList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return errorList;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Arrays and List<T> do not override Equals, so assigning a new list with the same
                // items still counts as a change and raises PropertyChanged.
                _ = SetProperty(ref this.errorList, value);
            }
        }
    }
}
