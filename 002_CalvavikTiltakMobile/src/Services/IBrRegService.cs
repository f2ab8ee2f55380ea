/*
 * Contract for fetching one BrRegUnit by organisation number, or a list of units by free-text
 * search.
 */
using Calvavik.Tiltak.Mobile.Dto;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Calvavik.Tiltak.Mobile.Services
{
    public interface IBrRegService
    {
        Task<BrRegUnit> GetByOrgNo(string orgNo);
        Task<List<BrRegUnit>> Search(string search);
    }
}
