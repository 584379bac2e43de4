/*
 * Holds the selected store's name, id and ordering-inactive flag; OperatorInterventionViewModel
 * reads StoreId from it.
 */
namespace Shared
{
    public interface ISelectedStoreActivityModelInspector
    {
        string StoreName { get; set; }
        long StoreId { get; set; }
        bool IsOrderingInActive { get; set; }
    }
}
