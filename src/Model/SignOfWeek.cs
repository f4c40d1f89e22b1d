/*
 * Holds one weekday entry: an id, a display name and an integer sign flag.
 */
namespace AlsaRen.Common.Model
{
    public class SignOfWeek
    {
        public int Id { get; set; }
        public string WeekName { get; set; }
        public int IsSign { get; set; }
    }
}
