namespace ZALTARA.Services
{
    // What App registers with DependencyService; nothing asks it for data.
    public class MockDataStore
    {
    }
}
