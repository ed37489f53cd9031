/*
 * Holds one text message, the target it belongs to, and whether it is information or an error.
 */
namespace ZenlaNia.Citavi.DbServer.Setup
{
    public class ReceivedData
    {
        public enum DataType
        {
            Information,
            Error
        }

        public enum TargetType
        {
            SqlSetup,
            Firewall
        }

        public TargetType Target { get; set; }
        public string Text { get; set; }
        public DataType Type { get; set; }
    }
}
