namespace PlatformBaseLibrary
{
    public static class Constants
    {
    }
}
