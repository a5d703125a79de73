// Stand-in for the licence checker m1.M1: there is no licence here, so it always refuses.
namespace m1
{
    public class M1
    {
        public M1(string name, int id, int flags)
        {
        }

        /// <summary>
        /// 0 means not licensed; the callers count only 2 and 3 as licensed.
        /// </summary>
        public int V()
        {
            return 0;
        }
    }
}
