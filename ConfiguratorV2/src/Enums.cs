namespace ConfiguratorV2
{
    public enum ProviderMode
    {
        NotSet,
        Read,
        Create,
    }

    public enum OnOffDeviceCalledFrom
    {
        BtnNewOnOffDevice,
        GridOnOffDevices,
        UserProperties,
    }

    public enum EditDeviceType
    {
        All,
        Brelok,
        Button,
        Keyboard,
    }

    public enum RadioZoneService
    {
        Tamper = 0,
        Battery = 1,
        Test = 2,
        Jamming = 3,
    }

    /// <summary>
    /// Exits a zone switches: Exit1 siren, Exit2 relay 1, Exit3 relay 2, Exit4 transistor.
    /// </summary>
    public class ZoneExits
    {
        public bool Exit1;
        public bool Exit2;
        public bool Exit3;
        public bool Exit4;
    }
}
