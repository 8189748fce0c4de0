/*
 * Declares one completion event for each named PrintService operation on the WCF client proxy,
 * which derives from ClientBase over the PrintService contract and also implements that contract.
 * Each event carries its own EventArgs type, so a handler gets typed data for that operation.
 * Because the class is partial, these members join the rest of PrintServiceClient as a single
 * type.
 */
namespace Sitecore.PriveVo.WebServices.Proxy.PrintService {
    using System;
    
    
    public partial class PrintServiceClient : System.ServiceModel.ClientBase<Sitecore.PriveVo.WebServices.Proxy.PrintService.PrintService>, Sitecore.PriveVo.WebServices.Proxy.PrintService.PrintService {
        
        /// <summary>
        /// As a field-like event, its delegate is null until a handler is added, so any code that
        /// raises it must check for null first.
        /// </summary>
        public event System.EventHandler<EnsureItemVersionCompletedEventArgs> EnsureItemVersionCompleted;
        
        public event System.EventHandler<CopyItemCompletedEventArgs> CopyItemCompleted;
        
        public event System.EventHandler<CutItemCompletedEventArgs> CutItemCompleted;
        
        public event System.EventHandler<CreateFolderCompletedEventArgs> CreateFolderCompleted;
        
        public event System.EventHandler<GetMetaTreeNodeCompletedEventArgs> GetMetaTreeNodeCompleted;
        
        public event System.EventHandler<GetBrowserMetaTreeNodeCompletedEventArgs> GetBrowserMetaTreeNodeCompleted;
        
        public event System.EventHandler<GetPageTypesCompletedEventArgs> GetPageTypesCompleted;
        
        public event System.EventHandler<CreatePagesCompletedEventArgs> CreatePagesCompleted;
        
        public event System.EventHandler<GetPageObjectsCompletedEventArgs> GetPageObjectsCompleted;
        
        public event System.EventHandler<GetImageTreeCompletedEventArgs> GetImageTreeCompleted;
        
        public event System.EventHandler<GetImageChildNodesCompletedEventArgs> GetImageChildNodesCompleted;
        
        public event System.EventHandler<GetPreviewImageCompletedEventArgs> GetPreviewImageCompleted;
        
        /// <summary>
        /// The default add and remove accessors of a field-like event are thread-safe, so handlers
        /// may be attached or removed from threads other than the one making calls.
        /// </summary>
        public event System.EventHandler<PublishPdfCompletedEventArgs> PublishPdfCompleted;
        
        public event System.EventHandler<GetPrintProcessingJobsCompletedEventArgs> GetPrintProcessingJobsCompleted;
        
        public event System.EventHandler<GetDocumentCompletedEventArgs> GetDocumentCompleted;
        
        public event System.EventHandler<GetPageCompletedEventArgs> GetPageCompleted;
        
        public event System.EventHandler<SaveDocumentCompletedEventArgs> SaveDocumentCompleted;
        
        public event System.EventHandler<SaveWebEditorPageCompletedEventArgs> SaveWebEditorPageCompleted;
        
        public event System.EventHandler<SearchCompletedEventArgs> SearchCompleted;
        
        public event System.EventHandler<GetPrintEditorSettingsCompletedEventArgs> GetPrintEditorSettingsCompleted;
        
        public event System.EventHandler<ReorderPagesCompletedEventArgs> ReorderPagesCompleted;
        
        public event System.EventHandler<GetProjectReportCompletedEventArgs> GetProjectReportCompleted;
        
        /// <summary>
        /// Handlers on one event run in the order they were added; adding the same handler twice
        /// makes it run twice, and each -= removes only one occurrence.
        /// </summary>
        public event System.EventHandler<GetSnippetItemsCompletedEventArgs> GetSnippetItemsCompleted;
    }
}
