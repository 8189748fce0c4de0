namespace Sitecore.PriveVo.Silverlight.Controls
{
    using System;
    using Sitecore.PriveVo.Silverlight.Controls.Search;

    /// <summary>
    /// Event arguments carrying the search criteria
    /// </summary>
    public class SearchEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SearchEventArgs"/> class
        /// </summary>
        /// <param name="searchCriteria">
        /// the search criteria
        /// </param>
        public SearchEventArgs(SearchCriteria searchCriteria)
        {
            // Null is accepted without a check, so handlers must allow for it; the public setter
            // also lets any handler replace the criteria afterwards.
            this.SearchCriteria = searchCriteria;
        }

        /// <summary>
        /// Gets or sets the search criteria.
        /// </summary>
        public SearchCriteria SearchCriteria { get; set; }
    }
}
