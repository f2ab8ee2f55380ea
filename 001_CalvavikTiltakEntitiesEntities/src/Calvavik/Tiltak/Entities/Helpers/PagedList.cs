using System;
using System.Collections.Generic;

namespace Calvavik.Tiltak.Entities.Helpers
{
    /// <summary>
    /// One page of items together with its position in the whole result.
    /// </summary>
    public class PagedList<T> : List<T>
    {
        private readonly int _totalPages;

        /// <summary>
        /// A page size of zero or less gives no pages, so HasNext is false.
        /// </summary>
        public PagedList(List<T> items, int count, int pageNumber, int pageSize)
        {
            CurrentPage = pageNumber;
            PageSize = pageSize;
            _totalPages = pageSize > 0 ? (int)Math.Ceiling(count / (double)pageSize) : 0;
            AddRange(items);
        }

        public int CurrentPage { get; }
        public int PageSize { get; }
        public bool HasNext => CurrentPage < _totalPages;
    }
}
