/*
 * Generic contract for REST access to one entity type. It fetches a single item by id, optionally
 * shaped by a Query, or a paged list with paging, filter and extra URL parameters. Creating,
 * updating and deleting each report success as a bool.
 */
using Calvavik.Tiltak.Entities.Helpers;
using Calvavik.Tiltak.Mobile.Helpers;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Calvavik.Tiltak.Mobile.Services
{
    public interface IRestService<T>
    {
        Task<T> Get(int id);
        Task<T> Get(int id, Query filters);
        Task<PagedList<T>> Get(ListPaginationMetadata paginatedParameters, Query filters = null, Dictionary<string, string> urlParams = null);
        Task<bool> Create(T data);
        Task<bool> Update(int id, T data);
        Task<bool> Delete(int id);
    }
}
