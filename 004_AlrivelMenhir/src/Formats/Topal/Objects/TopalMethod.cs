/*
 * Links a masterFid to a childFid with a whole-number percentage, as listed in
 * TopalCostCenter.methods.
 */
namespace Alrivel.Menhir.Formats.Topal.Objects
{
    public class TopalMethod
    {
        public int masterFid { get; set; }
        public int childFid { get; set; }
        public int percentage { get; set; }
    }
}
