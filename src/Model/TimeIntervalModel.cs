
/*
 * Pairs a name with a numeric array. Data stays null until it is assigned.
 */
namespace AlsaRen.Common.Model
{
    public class TimeIntervalModel
    {
        public string Name { get; set; }
        public double[] Data { get; set; }
    }
}
