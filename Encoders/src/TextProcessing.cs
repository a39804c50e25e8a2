namespace Encoders
{
    /// <summary>
    /// The panel's text codec: Tracker_v1's SMS codec in table mode (not ASCII).
    /// </summary>
    public class TextProcessing : Tracker_v1
    {
        public static EncodedText EncodeSMSText(string text, int maxLen, bool fillToEnd)
        {
            return EncodeSMSText(text, maxLen, fillToEnd, false);
        }

        public static string DecodeSMSText(string text, int length)
        {
            return DecodeSMSText(text, length, false);
        }
    }

    public enum ConfiguratorTypes
    {
        Unknown,
        Simple,
        Advanced,
    }
}
