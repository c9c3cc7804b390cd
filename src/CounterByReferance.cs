namespace BlockBlast
{
    /// <summary>
    /// counts running animations, shared by reference
    /// </summary>
    public class CounterByReferance
    {
        /// <summary>
        /// number of animations still running
        /// </summary>
        public int counter;

        /// <summary>
        /// true when nothing runs anymore
        /// </summary>
        /// <returns></returns>
        public bool IsFinish() { return counter <= 0; }
    }
}
