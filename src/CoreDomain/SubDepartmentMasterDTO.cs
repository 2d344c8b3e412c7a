namespace CoreDomain
{
    public class SubDepartmentMasterDTO
    {
    }
}
