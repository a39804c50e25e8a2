/*
 * Round-trips the settings classes of Multizone_HW3, Multizone_HW1 and Tracker_v1 between objects
 * and protocol lines. ToString gives the line to write, and the constructor taking a string parses
 * a read reply back into fields. The tests also check that TextProcessing replaces a character the
 * SMS encoding can't hold, that HW1's read list covers zone 4, how Tracker_v1 types a line by its
 * prefix, and what FillFlash counts in an image file.
 */
using System;
using System.IO;
using Encoders;
using SWLoader;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        [Fact]
        public void Hw3OwnerWithCyrillicNameRoundTrips()
        {
            var owner = new Multizone_HW3.Owner(0) { Name = "Иван Петров", Phone = "+380501234567", owner_on = true };
            // Only the start of the line is compared, up to and including the encoded name.
            Assert.StartsWith("SET00111338050123456711111111111111111111111000002101100011111111546E6C79415B717E7C7A6EQQQQQQQQ", owner.ToString());

            var parsed = new Multizone_HW3.Owner("owner0011303080005000102030405060711111111111111111111111000001201100011111111546E6C79415B717E7C7A6EQQQQQQQQ|15831");
            Assert.Equal("Иван Петров", parsed.Name);
            Assert.Equal("+380501234567", parsed.Phone);

            var zone = new Multizone_HW3.WiredZone(0) { sms_text = "Zone€1" };
            // "€" has no place in the SMS encoding and comes back as "?".
            Assert.Equal("Zone?1", TextProcessing.DecodeSMSText(TextProcessing.EncodeSMSText(zone.sms_text, 15, true).ConvertedText, 6));
        }

        [Fact]
        public void Hw1WiredZoneRoundTrips()
        {
            var zone = new Multizone_HW1.WiredZone(2) { sms_text = "Дверь", filter_time = 45 };
            string set = zone.ToString();
            // The reply is built from the write line: its first five characters become "zone2",
            // and a "1" is inserted after the next sixteen, which parses as curr_state "Открыт".
            var parsed = new Multizone_HW1.WiredZone("zone2" + set.Substring(5, 16) + "1" + set.Substring(21));
            Assert.Equal("Дверь", parsed.sms_text);
            Assert.Equal(45, parsed.filter_time);
            Assert.Equal("Открыт", parsed.curr_state);
        }

        [Fact]
        public void OwnerSwitchedOnWithoutPhoneIsWritten()
        {
            // An owner switched on with no phone is still written: HW3 pads with twelve 'a' and
            // HW1 with thirteen, each followed by 1.
            Assert.StartsWith("SET001100" + new string('a', 12) + "1", new Multizone_HW3.Owner(0) { owner_on = true }.ToString());
            Assert.StartsWith("SET001100" + new string('a', 13) + "1", new Multizone_HW1.Owner(0) { owner_on = true }.ToString());
        }

        [Fact]
        public void Hw1ReadListAsksForAllFourWiredZones()
        {
            Assert.Contains(Multizone_HW1.WiredZone.RequestZone(4), Multizone_HW1.GetAllReadCommands(ConfiguratorTypes.Unknown));
        }

        [Fact]
        public void TrackerDigitalZoneModeRoundTrips()
        {
            var zone = new Tracker_v1.DigitalZone(1) { ZoneMode = "Change", OnOffGuard = true };
            // The reply takes the write line from its seventh character, under a "DZONE" prefix
            // and with two characters appended.
            var parsed = new Tracker_v1.DigitalZone("DZONE" + zone.ToString().Substring(6) + "00");
            Assert.Equal("Change", parsed.ZoneMode);
            Assert.True(parsed.OnOffGuard);
        }

        [Fact]
        public void TrackerOwnerRoundTripsAndTypesByPrefix()
        {
            var owner = new Tracker_v1.Owner(3) { Phone = "+380501234567", Name = "Ivan" };
            var parsed = new Tracker_v1.Owner(Tracker_v1.Owner.Filter + owner.ToString().Substring(6));
            Assert.Equal(3, parsed.ID);
            Assert.Equal("+380501234567", parsed.Phone);
            Assert.Equal("Ivan", parsed.Name);

            // Types are chosen by prefix: the write line relabelled "OWNER" maps to Owner, and an
            // unknown prefix gives null.
            Assert.Equal(typeof(Tracker_v1.Owner), new Tracker_v1().GetSettingType(owner.ToString().Replace("CONFSO", "OWNER")));
            Assert.Null(new Tracker_v1().GetSettingType("XYZ123"));
        }

        [Fact]
        public void FillFlashCountsPagesShortLastOneIncludedAndSettingsBytes()
        {
            string file = Path.GetTempFileName();
            using (var w = new BinaryWriter(File.Create(file)))
            {
                // Image layout: a program block and then a settings block, each preceded by its
                // Int32 length as BinaryWriter writes it.
                w.Write(600); w.Write(new byte[600]);
                w.Write(4); w.Write(new byte[] { 1, 2, 3, 4 });
            }
            // 600 program bytes count as three pages, the short last page included, plus one per
            // settings byte: 3 + 4 = 7.
            Assert.Equal(3 + 4, new SWLoader_Tracker_v1().FillFlash(file));
            File.Delete(file);
        }
    }
}
