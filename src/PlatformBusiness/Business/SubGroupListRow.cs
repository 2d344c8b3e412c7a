namespace PlatformBusiness.Business
{
    /// <summary>
    /// A row of the sub group list (SubGroupMASBL.ListCustom): the values in the order the constructor takes them,
    /// named like the group list's rows (GroupMASBL.ListCustom).
    /// </summary>
    public class SubGroupListRow<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>
    {
        /// <summary>
        /// Each value is set once here. The properties have no setters, so a row cannot change
        /// after it is built.
        /// </summary>
        public SubGroupListRow(T1 slno, T2 subGroupId, T3 name, T4 parentName, T5 parentId, T6 code, T7 isActive, T8 hospitalId, T9 branchId, T10 pId)
        {
            SLNO = slno; SubGroupId = subGroupId; Name = name; ParentName = parentName; ParentId = parentId;
            Code = code; IsActive = isActive; HospitalId = hospitalId; BranchId = branchId; PId = pId;
        }

        public T1 SLNO { get; }
        public T2 SubGroupId { get; }
        public T3 Name { get; }
        public T4 ParentName { get; }
        public T5 ParentId { get; }
        public T6 Code { get; }
        public T7 IsActive { get; }
        public T8 HospitalId { get; }
        public T9 BranchId { get; }
        public T10 PId { get; }
    }
}
