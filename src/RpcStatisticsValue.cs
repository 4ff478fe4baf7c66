namespace monitor
{
    /// <summary>
    /// One entry of lcnpchk.getStatistics. Only the value field that matches type is meaningful.
    /// </summary>
    public class RpcStatisticsValue
    {
        public string name;
        public string type;
        public bool valueBool;
        public int valueInt;
        public double valueDouble;
        public string valueString;
    }
}
