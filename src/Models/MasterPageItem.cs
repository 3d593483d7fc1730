namespace SelvoZo.Models
{
    /// <summary>
    /// A row of the side menu.
    /// </summary>
    public class MasterPageItem
    {
        public int id { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }
    }
}
