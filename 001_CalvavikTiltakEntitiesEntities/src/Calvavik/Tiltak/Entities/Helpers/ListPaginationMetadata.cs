namespace Calvavik.Tiltak.Entities.Helpers
{
    /// <summary>
    /// Paging request and response data, sent in the URL and read back from the X-Pagination
    /// header.
    /// </summary>
    public class ListPaginationMetadata
    {
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public int TotalPages { get; set; }
        public int TotalCount { get; set; }
    }
}
