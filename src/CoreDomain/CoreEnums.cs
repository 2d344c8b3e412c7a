namespace CoreDomain
{
    public static class CoreEnums
    {
    }
}
