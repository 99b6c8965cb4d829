/*
 * Keeps strategy documents keyed by strategy id and tracks which one is active. It re-raises that
 * document's log, debug, detail and result events as its own, so listeners subscribe to this
 * service once. ActiveDocument moves the forwarding from one document to another. AddDocument
 * passes each document the editor bound earlier, so BindCodeEditor has to be called before
 * documents are added.
 */
using QUABERIX.Engine.BackTesting;
using QUABERIX.Tool.CodeEditor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QUABERIX.Component.BackTesting
{
    public class DocumentService
    {
        private CodeEditor codeEditor;

        /// <summary>
        /// Ids are unique: AddDocument with an existing id throws ArgumentException from
        /// Dictionary.Add, after that document has already been bound to the editor.
        /// </summary>
        private readonly Dictionary<string, StrategyDocument> documents = new Dictionary<string, StrategyDocument>();

        private StrategyDocument _currentDocument;
        public StrategyDocument CurrentDocument { get => _currentDocument; private set => _currentDocument = value; }

        public event System.EventHandler<DebugMessage> DebugEvent;

        public event System.EventHandler<StringBuilder> LogEvent;

        public event System.EventHandler<DetailMessage> DetailEvent;


        public event System.EventHandler<ResultMessage> ResultEvent;

        public void BindCodeEditor(CodeEditor codeEditor)
        {
            this.codeEditor = codeEditor;
        }


        /// <summary>
        /// Activating the id that is already current does nothing. A null id clears the current
        /// document. Any other id must have been added first, or the dictionary lookup throws
        /// KeyNotFoundException.
        /// </summary>
        public void ActiveDocument(string strategyId)
        {
            if (CurrentDocument != null && CurrentDocument.StrategyInfo!=null)
            {
                if (CurrentDocument.StrategyInfo.StrategyId == strategyId)
                {
                    return;
                }

                // Log, debug and detail are detached here. The result handler stays on the
                // previous document, so a run it finishes in the background is still recorded.
                CurrentDocument.LogEvent -= this.OnLog;
                CurrentDocument.DebugEvent -= this.OnDebug;
                CurrentDocument.DetailEvent -= this.OnDetail;
            }

            if (strategyId == null)
            {
                CurrentDocument = null;
                return;
            }
            CurrentDocument = documents[strategyId];
            // Removing before adding keeps each handler attached once. For example, activating A,
            // then B, then A again would otherwise attach OnResult to A twice, because the switch
            // to B never detaches it, and each result would be raised twice.
            CurrentDocument.LogEvent -= this.OnLog;
            CurrentDocument.LogEvent += this.OnLog;

            CurrentDocument.ResultEvent -= this.OnResult;
            CurrentDocument.ResultEvent += this.OnResult;
            CurrentDocument.DebugEvent -= this.OnDebug;
            CurrentDocument.DebugEvent += this.OnDebug;

            CurrentDocument.DetailEvent -= this.OnDetail;
            CurrentDocument.DetailEvent += this.OnDetail;
        }

        /// <summary>
        /// The four relay handlers pass the document's own sender through unchanged, so listeners
        /// can tell which document raised the event.
        /// </summary>
        private void OnDetail(object sender, DetailMessage e)
        {
            DetailEvent?.Invoke(sender, e);
        }

        private void OnDebug(object sender, DebugMessage e)
        {
            DebugEvent?.Invoke(sender, e);
        }
        private void OnResult(object sender, ResultMessage e)
        {
            ResultEvent?.Invoke(sender, e);
        }

        private void OnLog(object sender, StringBuilder e)
        {
            LogEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Returns null for an unknown id instead of throwing, unlike ActiveDocument.
        /// </summary>
        public StrategyDocument GetDocument(string strategyId)
        {
            if (documents.ContainsKey(strategyId))
            {
                return documents[strategyId];
            }
            return null;
        }

        /// <summary>
        /// An unknown id is a no-op. If the removed document was current, nothing is left active
        /// until ActiveDocument is called again.
        /// </summary>
        public void RemoveDocument(string strategyId)
        {
            if (documents.ContainsKey(strategyId))
            {
                documents.Remove(strategyId);

                if(strategyId == CurrentDocument?.StrategyInfo?.StrategyId)
                {
                    CurrentDocument = null;
                }
            }
        }

        /// <summary>
        /// Returns null when no documents exist. Dictionary enumeration order is not part of its
        /// contract, so "first" is not guaranteed to be the earliest added.
        /// </summary>
        public StrategyDocument GetDefaultDocument()
        {
            return documents.Values.FirstOrDefault();
        }

        public bool Any()
        {
            return documents.Any();
        }

        public bool AnyDebugging()
        {
            return documents.Any(a => a.Value.IsDebugging);
        }

        public bool ContainsDocument(string strategyId)
        {
            return documents.ContainsKey(strategyId);
        }

        /// <summary>
        /// Binds the editor held at this moment. A later BindCodeEditor call does not reach
        /// documents that were already added.
        /// </summary>
        public void AddDocument(string strategyId, StrategyDocument document)
        {
            document.BindCodeEditor(codeEditor);
            documents.Add(strategyId, document);
        }
    }
}
