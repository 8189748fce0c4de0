namespace Sitecore.PriveVo.WebServices.Proxy.PrintService {
    using System;
    
    
    public partial class PrintServiceClient : System.ServiceModel.ClientBase<Sitecore.PriveVo.WebServices.Proxy.PrintService.PrintService>, Sitecore.PriveVo.WebServices.Proxy.PrintService.PrintService {
        
        public event System.EventHandler<EnsureItemVersionCompletedEventArgs> EnsureItemVersionCompleted {
            add {
                System.EventHandler<EnsureItemVersionCompletedEventArgs> current = this.bj;
                System.EventHandler<EnsureItemVersionCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<EnsureItemVersionCompletedEventArgs> updated = ((System.EventHandler<EnsureItemVersionCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bj, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<EnsureItemVersionCompletedEventArgs> current = this.bj;
                System.EventHandler<EnsureItemVersionCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<EnsureItemVersionCompletedEventArgs> updated = ((System.EventHandler<EnsureItemVersionCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bj, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
        
        public event System.EventHandler<CopyItemCompletedEventArgs> CopyItemCompleted {
            add {
                System.EventHandler<CopyItemCompletedEventArgs> current = this.bk;
                System.EventHandler<CopyItemCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<CopyItemCompletedEventArgs> updated = ((System.EventHandler<CopyItemCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bk, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<CopyItemCompletedEventArgs> current = this.bk;
                System.EventHandler<CopyItemCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<CopyItemCompletedEventArgs> updated = ((System.EventHandler<CopyItemCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bk, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
        
        public event System.EventHandler<CutItemCompletedEventArgs> CutItemCompleted {
            add {
                System.EventHandler<CutItemCompletedEventArgs> current = this.bl;
                System.EventHandler<CutItemCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<CutItemCompletedEventArgs> updated = ((System.EventHandler<CutItemCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bl, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<CutItemCompletedEventArgs> current = this.bl;
                System.EventHandler<CutItemCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<CutItemCompletedEventArgs> updated = ((System.EventHandler<CutItemCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bl, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
        
        public event System.EventHandler<CreateFolderCompletedEventArgs> CreateFolderCompleted {
            add {
                System.EventHandler<CreateFolderCompletedEventArgs> current = this.bm;
                System.EventHandler<CreateFolderCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<CreateFolderCompletedEventArgs> updated = ((System.EventHandler<CreateFolderCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bm, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<CreateFolderCompletedEventArgs> current = this.bm;
                System.EventHandler<CreateFolderCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<CreateFolderCompletedEventArgs> updated = ((System.EventHandler<CreateFolderCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bm, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
        
        public event System.EventHandler<GetMetaTreeNodeCompletedEventArgs> GetMetaTreeNodeCompleted {
            add {
                System.EventHandler<GetMetaTreeNodeCompletedEventArgs> current = this.bn;
                System.EventHandler<GetMetaTreeNodeCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetMetaTreeNodeCompletedEventArgs> updated = ((System.EventHandler<GetMetaTreeNodeCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bn, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<GetMetaTreeNodeCompletedEventArgs> current = this.bn;
                System.EventHandler<GetMetaTreeNodeCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetMetaTreeNodeCompletedEventArgs> updated = ((System.EventHandler<GetMetaTreeNodeCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bn, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
        
        public event System.EventHandler<GetBrowserMetaTreeNodeCompletedEventArgs> GetBrowserMetaTreeNodeCompleted {
            add {
                System.EventHandler<GetBrowserMetaTreeNodeCompletedEventArgs> current = this.bo;
                System.EventHandler<GetBrowserMetaTreeNodeCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetBrowserMetaTreeNodeCompletedEventArgs> updated = ((System.EventHandler<GetBrowserMetaTreeNodeCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bo, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<GetBrowserMetaTreeNodeCompletedEventArgs> current = this.bo;
                System.EventHandler<GetBrowserMetaTreeNodeCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetBrowserMetaTreeNodeCompletedEventArgs> updated = ((System.EventHandler<GetBrowserMetaTreeNodeCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bo, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
        
        public event System.EventHandler<GetPageTypesCompletedEventArgs> GetPageTypesCompleted {
            add {
                System.EventHandler<GetPageTypesCompletedEventArgs> current = this.bp;
                System.EventHandler<GetPageTypesCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetPageTypesCompletedEventArgs> updated = ((System.EventHandler<GetPageTypesCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bp, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<GetPageTypesCompletedEventArgs> current = this.bp;
                System.EventHandler<GetPageTypesCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetPageTypesCompletedEventArgs> updated = ((System.EventHandler<GetPageTypesCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bp, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
        
        public event System.EventHandler<CreatePagesCompletedEventArgs> CreatePagesCompleted {
            add {
                System.EventHandler<CreatePagesCompletedEventArgs> current = this.bq;
                System.EventHandler<CreatePagesCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<CreatePagesCompletedEventArgs> updated = ((System.EventHandler<CreatePagesCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bq, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<CreatePagesCompletedEventArgs> current = this.bq;
                System.EventHandler<CreatePagesCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<CreatePagesCompletedEventArgs> updated = ((System.EventHandler<CreatePagesCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bq, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
        
        public event System.EventHandler<GetPageObjectsCompletedEventArgs> GetPageObjectsCompleted {
            add {
                System.EventHandler<GetPageObjectsCompletedEventArgs> current = this.br;
                System.EventHandler<GetPageObjectsCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetPageObjectsCompletedEventArgs> updated = ((System.EventHandler<GetPageObjectsCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.br, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<GetPageObjectsCompletedEventArgs> current = this.br;
                System.EventHandler<GetPageObjectsCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetPageObjectsCompletedEventArgs> updated = ((System.EventHandler<GetPageObjectsCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.br, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
        
        public event System.EventHandler<GetImageTreeCompletedEventArgs> GetImageTreeCompleted {
            add {
                System.EventHandler<GetImageTreeCompletedEventArgs> current = this.bs;
                System.EventHandler<GetImageTreeCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetImageTreeCompletedEventArgs> updated = ((System.EventHandler<GetImageTreeCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bs, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<GetImageTreeCompletedEventArgs> current = this.bs;
                System.EventHandler<GetImageTreeCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetImageTreeCompletedEventArgs> updated = ((System.EventHandler<GetImageTreeCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bs, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
        
        public event System.EventHandler<GetImageChildNodesCompletedEventArgs> GetImageChildNodesCompleted {
            add {
                System.EventHandler<GetImageChildNodesCompletedEventArgs> current = this.bt;
                System.EventHandler<GetImageChildNodesCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetImageChildNodesCompletedEventArgs> updated = ((System.EventHandler<GetImageChildNodesCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bt, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<GetImageChildNodesCompletedEventArgs> current = this.bt;
                System.EventHandler<GetImageChildNodesCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetImageChildNodesCompletedEventArgs> updated = ((System.EventHandler<GetImageChildNodesCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bt, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
        
        public event System.EventHandler<GetPreviewImageCompletedEventArgs> GetPreviewImageCompleted {
            add {
                System.EventHandler<GetPreviewImageCompletedEventArgs> current = this.bu;
                System.EventHandler<GetPreviewImageCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetPreviewImageCompletedEventArgs> updated = ((System.EventHandler<GetPreviewImageCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bu, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<GetPreviewImageCompletedEventArgs> current = this.bu;
                System.EventHandler<GetPreviewImageCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetPreviewImageCompletedEventArgs> updated = ((System.EventHandler<GetPreviewImageCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bu, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
        
        public event System.EventHandler<PublishPdfCompletedEventArgs> PublishPdfCompleted {
            add {
                System.EventHandler<PublishPdfCompletedEventArgs> current = this.bv;
                System.EventHandler<PublishPdfCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<PublishPdfCompletedEventArgs> updated = ((System.EventHandler<PublishPdfCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bv, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<PublishPdfCompletedEventArgs> current = this.bv;
                System.EventHandler<PublishPdfCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<PublishPdfCompletedEventArgs> updated = ((System.EventHandler<PublishPdfCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bv, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
        
        public event System.EventHandler<GetPrintProcessingJobsCompletedEventArgs> GetPrintProcessingJobsCompleted {
            add {
                System.EventHandler<GetPrintProcessingJobsCompletedEventArgs> current = this.bw;
                System.EventHandler<GetPrintProcessingJobsCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetPrintProcessingJobsCompletedEventArgs> updated = ((System.EventHandler<GetPrintProcessingJobsCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bw, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<GetPrintProcessingJobsCompletedEventArgs> current = this.bw;
                System.EventHandler<GetPrintProcessingJobsCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetPrintProcessingJobsCompletedEventArgs> updated = ((System.EventHandler<GetPrintProcessingJobsCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bw, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
        
        public event System.EventHandler<GetDocumentCompletedEventArgs> GetDocumentCompleted {
            add {
                System.EventHandler<GetDocumentCompletedEventArgs> current = this.bx;
                System.EventHandler<GetDocumentCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetDocumentCompletedEventArgs> updated = ((System.EventHandler<GetDocumentCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bx, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<GetDocumentCompletedEventArgs> current = this.bx;
                System.EventHandler<GetDocumentCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetDocumentCompletedEventArgs> updated = ((System.EventHandler<GetDocumentCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bx, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
        
        public event System.EventHandler<GetPageCompletedEventArgs> GetPageCompleted {
            add {
                System.EventHandler<GetPageCompletedEventArgs> current = this.bz;
                System.EventHandler<GetPageCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetPageCompletedEventArgs> updated = ((System.EventHandler<GetPageCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bz, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<GetPageCompletedEventArgs> current = this.bz;
                System.EventHandler<GetPageCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetPageCompletedEventArgs> updated = ((System.EventHandler<GetPageCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.bz, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
        
        public event System.EventHandler<SaveDocumentCompletedEventArgs> SaveDocumentCompleted {
            add {
                System.EventHandler<SaveDocumentCompletedEventArgs> current = this.ca;
                System.EventHandler<SaveDocumentCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<SaveDocumentCompletedEventArgs> updated = ((System.EventHandler<SaveDocumentCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.ca, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<SaveDocumentCompletedEventArgs> current = this.ca;
                System.EventHandler<SaveDocumentCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<SaveDocumentCompletedEventArgs> updated = ((System.EventHandler<SaveDocumentCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.ca, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
        
        public event System.EventHandler<SaveWebEditorPageCompletedEventArgs> SaveWebEditorPageCompleted {
            add {
                System.EventHandler<SaveWebEditorPageCompletedEventArgs> current = this.cb;
                System.EventHandler<SaveWebEditorPageCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<SaveWebEditorPageCompletedEventArgs> updated = ((System.EventHandler<SaveWebEditorPageCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.cb, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<SaveWebEditorPageCompletedEventArgs> current = this.cb;
                System.EventHandler<SaveWebEditorPageCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<SaveWebEditorPageCompletedEventArgs> updated = ((System.EventHandler<SaveWebEditorPageCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.cb, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
        
        public event System.EventHandler<SearchCompletedEventArgs> SearchCompleted {
            add {
                System.EventHandler<SearchCompletedEventArgs> current = this.cc;
                System.EventHandler<SearchCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<SearchCompletedEventArgs> updated = ((System.EventHandler<SearchCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.cc, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<SearchCompletedEventArgs> current = this.cc;
                System.EventHandler<SearchCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<SearchCompletedEventArgs> updated = ((System.EventHandler<SearchCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.cc, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
        
        public event System.EventHandler<GetPrintEditorSettingsCompletedEventArgs> GetPrintEditorSettingsCompleted {
            add {
                System.EventHandler<GetPrintEditorSettingsCompletedEventArgs> current = this.cd;
                System.EventHandler<GetPrintEditorSettingsCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetPrintEditorSettingsCompletedEventArgs> updated = ((System.EventHandler<GetPrintEditorSettingsCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.cd, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<GetPrintEditorSettingsCompletedEventArgs> current = this.cd;
                System.EventHandler<GetPrintEditorSettingsCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetPrintEditorSettingsCompletedEventArgs> updated = ((System.EventHandler<GetPrintEditorSettingsCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.cd, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
        
        public event System.EventHandler<ReorderPagesCompletedEventArgs> ReorderPagesCompleted {
            add {
                System.EventHandler<ReorderPagesCompletedEventArgs> current = this.ce;
                System.EventHandler<ReorderPagesCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<ReorderPagesCompletedEventArgs> updated = ((System.EventHandler<ReorderPagesCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.ce, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<ReorderPagesCompletedEventArgs> current = this.ce;
                System.EventHandler<ReorderPagesCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<ReorderPagesCompletedEventArgs> updated = ((System.EventHandler<ReorderPagesCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.ce, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
        
        public event System.EventHandler<GetProjectReportCompletedEventArgs> GetProjectReportCompleted {
            add {
                System.EventHandler<GetProjectReportCompletedEventArgs> current = this.cf;
                System.EventHandler<GetProjectReportCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetProjectReportCompletedEventArgs> updated = ((System.EventHandler<GetProjectReportCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.cf, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<GetProjectReportCompletedEventArgs> current = this.cf;
                System.EventHandler<GetProjectReportCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetProjectReportCompletedEventArgs> updated = ((System.EventHandler<GetProjectReportCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.cf, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
        
        public event System.EventHandler<GetSnippetItemsCompletedEventArgs> GetSnippetItemsCompleted {
            add {
                System.EventHandler<GetSnippetItemsCompletedEventArgs> current = this.cg;
                System.EventHandler<GetSnippetItemsCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetSnippetItemsCompletedEventArgs> updated = ((System.EventHandler<GetSnippetItemsCompletedEventArgs>)(global::System.Delegate.Combine(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.cg, updated, original);
                }
                while ((object)current != (object)original);
            }
            remove {
                System.EventHandler<GetSnippetItemsCompletedEventArgs> current = this.cg;
                System.EventHandler<GetSnippetItemsCompletedEventArgs> original;
                do {
                    original = current;
                    System.EventHandler<GetSnippetItemsCompletedEventArgs> updated = ((System.EventHandler<GetSnippetItemsCompletedEventArgs>)(global::System.Delegate.Remove(original, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.cg, updated, original);
                }
                while ((object)current != (object)original);
            }
        }
    }
}
