namespace CoreDomain
{
    public class DepartmentMasterDTO
    {
    }
}
