/*
 * Declares one parameterless void initialization method for implementers to provide.
 */
namespace Assets.Source.Core
{
    public interface IData
    {
        void initData();
    }
}
