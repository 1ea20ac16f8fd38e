/*
 * Two parameterless void operations, one creating a save file and one saving data.
 */
namespace Assets.Source.Modules.AssetsHandling
{
    public interface ISave
    {
        void createSaveFile();
        void saveData();
    }
}
