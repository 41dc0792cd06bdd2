/*
 * Exposes a single string Key that identifies the implementing object.
 */
namespace Calculator2.Common
{
    public interface IIdentifiable
    {
        string Key { get; }
    }
}
