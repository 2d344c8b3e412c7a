/*
 * Holds a medicine's id, code and name, its MRP as a double, and a whole-number stock in hand.
 */
namespace CoreDomain
{
    public class MedicineDTO
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public double MRP { get; set; }
        public int StockInHand { get; set; }
    }
}
