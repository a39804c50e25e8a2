/*
 * Converts the panel's settings and live status between C# objects and its fixed-width text
 * protocol. Most nested classes pair a constructor that parses a reply by absolute character
 * offsets with a ToString that builds the matching "SET" command, a static Request that builds the
 * "GET" command, and a static Filter string that GetAllowedAnswers collects. Names and texts
 * travel as a two-digit length plus a block encoded by TextProcessing, and their setters mostly
 * cut them to NAME_MAX_LEN. Shared static helpers convert group masks, voice numbers,
 * temperatures, voltages and signal levels, and look up radio device models by the top byte of
 * their code.
 */
using System;
using System.Globalization;
using System.Collections.Generic;

namespace Encoders
{
    /// <summary>
    /// Builds and parses the panel's fixed-width text commands. Outgoing strings start with "SET"
    /// or "GET" plus one letter. Incoming ones are parsed by absolute character position, so a
    /// width change on either side shifts every field after it.
    /// </summary>
    public class Multizone_HW3
    {
        /// <summary>
        /// 255 means "any type" in an add request. ForwardedMessage reads the same value back as
        /// SensorType.undef.
        /// </summary>
        public static byte SENSORS_TYPE_UNDEF = 255;
        //WSxxx brelok
        public static byte SENSORS_TYPE_BRELOK = 0;
        //WSxxx keyboard
        public static byte SENSORS_TYPE_KEYBOARD = 4;

        /// <summary>
        /// Sizes of the panel's radio sensor and keyboard tables as declared here. They are plain
        /// static fields rather than constants, so any assignment at run time changes the value
        /// seen by every reader in the process.
        /// </summary>
        public static byte SENSORS_COUNT = 40;
        public static byte KEYBOARDS_COUNT = 8;

        /// <summary>
        /// Complete request strings, each a "SET" prefix plus one letter, sent exactly as they
        /// stand with no id or data appended. Like the other protocol fields in this class they are
        /// static but not readonly, so reassigning one changes it for every later use.
        /// </summary>
        public static string ResetRequestCommand = "SETu";
        public static string WriteCompleteCommand = "SETx";
        /// <summary>
        /// A complete command whose characters after the four-character prefix belong to the
        /// command itself. It is not built from fields, so nothing in this class checks or changes
        /// those characters.
        /// </summary>
        public static string ResetSettingsCommand = "SETy(6/*-G";
        /// <summary>
        /// Names and SMS texts are cut to this many characters by every setter. Parsers always take
        /// NAME_MAX_LEN * 2 characters of encoded text, and the length field before it gives the
        /// real length.
        /// </summary>
        public static byte NAME_MAX_LEN = 15;
        /// <summary>
        /// Framing strings for line ends and a checksum separator. None of the builders in this
        /// class appends either of them; every ToString and Request returns the bare command text.
        /// </summary>
        public static string NewLine = "\r\n";
        public static string CheckSumSeparator = "|";
        /// <summary>
        /// Holds the same coefficient that ADCZone and PowerZone each declare for themselves. The
        /// voltage conversions in this class, including those in EnviromentState, go through
        /// ADCZone.ByteToVoltage and its own copy of the value.
        /// </summary>
        private static double WGC_VoltageKoefficient = 0.06645751633986928;
        /// <summary>
        /// Volts that EnviromentState adds to a nonzero output-voltage reading after conversion. A
        /// raw reading of zero is left at zero, and no other voltage field in the class is adjusted
        /// by this amount.
        /// </summary>
        private static double VoltageDropOut = 0.7;

        /// <summary>
        /// Returns the Filter strings of every reply type that is matched here, plus "DONE!". A new
        /// reply class must be added to this list to be recognised.
        /// </summary>
        public static List<string> GetAllowedAnswers()
        {
            // A new list is built on every call, so a caller can change the result without
            // affecting later calls. The HWInfo, ForwardedMessage, RadioCommandTimerTick and
            // Brelok Filter strings are not added here, so replies carrying those tags are not
            // part of this list.
            List <string> ret = new List<string>();
            ret.Add("DONE!");
            ret.Add(ADCZone.Filter);
            ret.Add(BrelokCode.Filter);
            ret.Add(EnviromentState.Filter);
            ret.Add(Exit.Filter);
            ret.Add(IButton.Filter);
            ret.Add(KeyboardCode.Filter);
            ret.Add(Others.Filter);
            ret.Add(Owner.Filter);
            ret.Add(OwnerNotiffs.Filter);
            ret.Add(PowerZone.Filter);
            ret.Add(RadioSensor.Filter);
            ret.Add(RadioZone.Filter);
            ret.Add(RadioZoneState.Filter);
            ret.Add(ServiceZone.Filter);
            ret.Add(SignalZone.Filter);
            ret.Add(TempZone.Filter);
            ret.Add(WiredZone.Filter);
            ret.Add(WiredZoneState.Filter);
            ret.Add(RadioKeyboardState.Filter);
            ret.Add(BrelokState.Filter);

            return ret;
        }
        /// <summary>
        /// Counts the catalogue entries that share a first byte. A count above 1 means the first
        /// byte alone cannot tell the model apart.
        /// </summary>
        private static int GetNumberOfSensors(byte firstByte, List<RadioSensorType> sensorDevices)
        {
            // Linear scan over the whole list, and an empty list gives 0. Example with
            // GetSensorTypes: first byte 0xD0 gives 2, because the pulse and bistable entries
            // share it, while 0x40 gives 1 and 0xE0 gives 0.
            int value = 0;
            foreach (var device in sensorDevices)
            {
                if (device.FirstByte == firstByte)
                    value++;
            }
            return value;
        }
        /// <summary>
        /// Picks the catalogue entry for a device from the top byte of its code. Example: code
        /// 0xD0123456 gives first byte 0xD0.
        /// </summary>
        public static RadioSensorType GetRadioSensorTypeByCode(uint code_crc16, bool isOnOffDevice, byte devTypeFromDevice)
        {
            byte firstByte = (byte)(code_crc16 >> 24);
            // Fallback entry returned when nothing in the chosen catalogue matches. It keeps the
            // code's first byte and the type code the device reported, with the name "Not
            // defigned" and SensorType.undef, so callers always get an entry and never null.
            RadioSensorType sensType = new RadioSensorType(firstByte, "Not defigned", devTypeFromDevice, SensorType.undef);

            // The caller's flag picks exactly one catalogue, so an arm/disarm device is never
            // looked up among the sensors and a sensor is never looked up among the on/off
            // devices, even if its first byte appears in the other list.
            if (isOnOffDevice)
            {
                // No two on/off entries share a first byte, so the first match is taken without
                // comparing the reported device type. Example: first byte 0x70 returns the WS-102
                // keyboard entry whatever devTypeFromDevice holds.
                var onOffDevices = GetOnOffDevicesTypes();
                for (int i = 0; i < onOffDevices.Count; i++)
                {
                    if (onOffDevices[i].FirstByte == firstByte)
                    {
                        sensType = onOffDevices[i];
                        break;
                    }
                }
            }
            else
            {

                var sensDevices = GetSensorTypes();
                // The count decides whether the reported device type must also match. Example:
                // 0xD0 gives 2, so the device must report type 2 or 3 (or 255); 0x40 gives 1 and
                // is matched whatever type the device reports.
                int firstByteSameCount = GetNumberOfSensors(firstByte, sensDevices);

                for (int i = 0; i < sensDevices.Count; i++)
                {
                    if (sensDevices[i].FirstByte == firstByte)
                    {
                        // With a shared first byte and a reported type that is neither 255 nor any
                        // listed DevType, no branch assigns, the loop runs to the end, and the
                        // fallback entry built above is returned.
                        if (firstByteSameCount > 1)
                        {
                            // Entries are checked in list order, so with 255 the earlier entry in
                            // GetSensorTypes wins, for example the pulse variant over the bistable
                            // one.
                            if (devTypeFromDevice == 255 || sensDevices[i].DevType == devTypeFromDevice)
                            {
                                sensType = sensDevices[i];
                                break;
                            }
                        }
                        else
                        {
                            // A unique first byte is accepted without looking at
                            // devTypeFromDevice, so a device that reports an unexpected type code
                            // still gets the catalogue entry for its model.
                            sensType = sensDevices[i];
                            break;
                        }
                    }

                }
            }
            
            return sensType;
        }
        /// <summary>
        /// Looks in the on/off devices first, then in the sensors, and returns the first name whose
        /// first byte matches. It does not use the device type, so for a shared first byte the
        /// first listed name is returned.
        /// </summary>
        public static string GetDeviceTypeName(uint code_crc16)
        {
            // Default returned when neither catalogue contains the first byte of the code.
            string value = "Неопределен";
            bool done = false;

            // Same top-byte extraction as GetRadioSensorTypeByCode. Example: 0xA0001234 gives
            // 0xA0, which only the sensor list holds, so the search falls through the on/off list
            // and returns the WS-201 name.
            byte firstByte = (byte)(code_crc16 >> 24);
            var onOffDevices = GetOnOffDevicesTypes();

            foreach (var device in onOffDevices)
            {
                if (device.FirstByte == firstByte)
                {
                    value = device.Name;
                    done = true;
                    break;
                }
            }
            // The done flag skips the sensor search once an on/off name was found, so for any
            // first byte present in both lists the on/off name would take precedence.
            if (!done)
            {
                var sensDevices = GetSensorTypes();
                foreach (var device in sensDevices)
                {
                    if (device.FirstByte == firstByte)
                    {
                        value = device.Name;
                        done = true;
                        break;
                    }
                }
            }
            return value;
        }
        /// <summary>
        /// Catalogue of arm/disarm devices keyed by the top byte of their code. The third argument
        /// is the device type code reported by the device.
        /// </summary>
        public static List <RadioSensorType> GetOnOffDevicesTypes()
        {
            // New objects are created on each call, so changing a returned entry affects only that
            // caller's copy and never the catalogue seen by later calls.
            List<RadioSensorType> types = new List<RadioSensorType>();
            types.Add(new RadioSensorType(0x10, "WS-101 (Брелок пост. снят.)", 0, SensorType.brelok));
            types.Add(new RadioSensorType(0x70, "WS-102 (Клавиатура пост. снят.)", 4, SensorType.keyboard));
            types.Add(new RadioSensorType(0x80, "WS-103 (Клавиатура пароль)", 0, SensorType.keyboard));
            return types;
        }
        /// <summary>
        /// Sensor catalogue. 0xd0 and 0x20 each appear twice, and only the device type (2 or 3)
        /// separates them, so keep the type values distinct within a shared first byte.
        /// </summary>
        public static List<RadioSensorType> GetSensorTypes()
        {
            // Order matters for the shared first bytes: the pulse entry (type 2) precedes the
            // bistable one (type 3). That order decides the result when a device reports 255 and
            // is the only name GetDeviceTypeName can return for 0xD0 or 0x20.
            List<RadioSensorType> types = new List<RadioSensorType>();
            types.Add(new RadioSensorType(0xa0, "WS-201 (Сирена)", 6, SensorType.sensor));    
            types.Add(new RadioSensorType(0x40, "WS-301 (Датчик движения)", 1, SensorType.sensor));
            types.Add(new RadioSensorType(0xd0, "WS-301 (Датчик открытия импульсный)", 2, SensorType.sensor));
            types.Add(new RadioSensorType(0xd0, "WS-301 (Датчик открытия бистабильный)", 3, SensorType.sensor));
            types.Add(new RadioSensorType(0x50, "WS-302 (Датчик движения)", 1, SensorType.sensor));
            types.Add(new RadioSensorType(0xb0, "WS-302 (Датчик разбития)", 1, SensorType.sensor));
            types.Add(new RadioSensorType(0x20, "WS-401 (Датчик открытия импульсный)", 2, SensorType.sensor));
            types.Add(new RadioSensorType(0x20, "WS-401 (Датчик открытия бистабильный)", 3, SensorType.sensor));
            types.Add(new RadioSensorType(0x30, "WS-501 (Датчик дыма)", 2, SensorType.sensor));
            types.Add(new RadioSensorType(0x60, "WS-601 (Датчик разбития)", 2, SensorType.sensor));
            types.Add(new RadioSensorType(0x90, "WS-801 (Датчик затопления)", 2, SensorType.sensor));
            
            return types;
        }
        /// <summary>
        /// Maps a raw battery reading to a percentage. 26 or more gives 100. From 9 to 25 the level
        /// is 5*(v-8)+5, so 9 gives 10 and 25 gives 90. 7 and 8 give 5. Below 6 gives 0.
        /// </summary>
        public static float GetBatChargeLevel(byte bat_value)
        {
            // The conditions are checked one after another and do not overlap, so at most one of
            // them replaces the default. A reading of exactly 6 matches none of them and keeps the
            // default of 0.
            float level = 0f;
            if (bat_value >= 26)
                level = 100f;
            if (bat_value < 26 && bat_value >= 9)
                level = 5f * (bat_value - 8f) + 5f;
            if (bat_value == 8 || bat_value == 7)
                level = 5f;
            if (bat_value < 6)
                level = 0f;
            return level;
        }
        /// <summary>
        /// Raw signal 0..50 maps linearly to 0..100 percent, for example 30 gives 60. Anything
        /// above 50 gives 100.
        /// </summary>
        public static int GetSignalLevel(byte value)
        {
            // A byte is never negative, so only the top needs a cap. 50 gives exactly 100 and 0
            // gives 0, and the doubling cannot overflow an int.
            int level = 0;
            if (value > 50)
            {
                level = 100;
            }
            else
            {
                level = value * 2;
            }
            return level;
        }
        /// <summary>
        /// Turns a ';'-separated list of group numbers into a bit mask. Example: "0;2" gives 1 + 4
        /// = 5.
        /// </summary>
        public static byte GetGroupsFromString(string groupString)
        {
            // Accumulated as an int so that bits from group numbers above 7 can be set before the
            // final cast to byte discards them.
            int result = 0;
            // An empty string skips parsing and gives 0. A null string throws at this Length
            // check, which sits outside the try block and so is not caught.
            if (groupString.Length > 0)
            {
                try
                {
                    // RemoveEmptyEntries lets doubled or trailing separators pass, so "0;2;" and
                    // "0;;2" both give 5 just like "0;2".
                    string[] groups = groupString.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string group in groups)
                    {
                        // A repeated number sets its bit once. Numbers above 7 produce bits past
                        // the byte, and the final cast drops them.
                        result |= (int)Math.Pow(2, double.Parse(group));
                    }
                }
                catch
                {
                    // One entry that double.Parse rejects discards the whole mask, including bits
                    // already set, so "0;x" gives 0 rather than 1.
                    result = 0;
                }
            }
            // A negative number gives a fraction from Math.Pow that the int cast turns into 0, so
            // it adds no bit. Example: "-1;3" gives 8.
            return (byte)result;
        }
        /// <summary>
        /// Inverse of GetGroupsFromString. Mask 5 gives "0;2", and 0 gives an empty string.
        /// </summary>
        public static string GetGroupsStirngFromByte(byte groupByte)
        {
            // Copied into an int so the mask tests use int arithmetic; the loop below covers all
            // eight bits of the byte.
            int value = groupByte;
            string result = "";
            if (value > 0)
            {
                for (int i = 0; i < 8; i++)
                {
                    int mask = (int)Math.Pow(2, i);
                    // Bits are tested from 0 upward, so the text always lists groups in ascending
                    // order whatever order they were given in. Example: 0x81 gives "0;7", and
                    // "7;0" parsed and printed again becomes "0;7".
                    if ((value & mask) == mask)
                        result = result + i.ToString() + ";";
                }
                // Removes the separator left after the last group number.
                if (result.EndsWith(";"))
                    result = result.Substring(0, result.Length - 1);
            }
            return result;
        }
        /// <summary>
        /// Bit 0x80 marks a voice message as set, and the low 7 bits hold its number minus one.
        /// Example: 0x85 (133) gives "6", and a value without 0x80 gives "нет".
        /// </summary>
        public static string GetVoiceMsgFromByte(short voiceMessage)
        {
            // Only bit 0x80 is tested. The number shown is the remaining value plus one, so 0x80
            // alone gives "1" and 0xFF gives "128".
            string result = "нет";
            if ((voiceMessage & 0x80) > 0)
            {
                // ~0x80 is an int mask; the compound assignment converts the result back to short,
                // leaving the low seven bits and any higher bits of the argument.
                voiceMessage &= ~0x80;
                result = Convert.ToString(voiceMessage + 1);
            }
            else
            {
                result = "нет";
            }
            return result;
        }
        /// <summary>
        /// Inverse of GetVoiceMsgFromString: "6" gives 5 | 0x80 = 133, and "" or "нет" gives 0.
        /// </summary>
        public static byte GetVoiceMsgFromString(string voiceMessage)
        {
            int result = 0;
            // Both the empty string and "нет" mean no message. Any other text goes to
            // Convert.ToInt32, which throws on text that is not a number.
            if (voiceMessage == "" || voiceMessage == "нет")
            {
                result = 0;
            }
            else
            {
                // Numbers 1..128 survive a round trip through GetVoiceMsgFromByte. Example: "128"
                // gives 127 | 0x80 = 255, which reads back as "128", and "1" gives 0x80, which
                // reads back as "1".
                result = (Convert.ToInt32(voiceMessage) - 1) | 0x80;
            }
            return (byte)result;
        }
        /// <summary>
        /// Builds a "SETc" request that tells the panel to learn a new radio device into a zone.
        /// Example: GetAddBrelokCommand(2) gives "SETc00211000", made of zone 002, action 1 (add),
        /// active 1 and type 000 (brelok).
        /// </summary>
        public static string GetAddSensorCommand(int zoneId, SensorType expected_type)
        {
            // A fresh command starts zeroed: zone 0, action 0, inactive, expected type 0; the
            // lines below fill in every field that ToString writes.
            RadioSensorCommand command = new RadioSensorCommand();
            command.action = RadioSensorCommand.Type.add;
            // The int is cast to byte, so in the default unchecked context only its low eight bits
            // survive; ToString then pads the byte to three digits. Example: 5 becomes "005".
            command.zone_num = (byte)zoneId;
            command.active = true;
            // Only brelok and keyboard have their own panel type codes. Every other SensorType,
            // sensor included, is sent as 255.
            if (expected_type == SensorType.brelok)
            {
                command.expected_type = SENSORS_TYPE_BRELOK;
            }
            else
            {
                if (expected_type == SensorType.keyboard)
                    command.expected_type = SENSORS_TYPE_KEYBOARD;
                else
                    command.expected_type = SENSORS_TYPE_UNDEF;
            }
            // Example: a sensor request for zone 5 gives "SETc00511255": zone 005, action 1,
            // active 1 and expected type 255.
            return command.ToString();
        }
        /// <summary>
        /// Result is "SETc00011004": zone 000, action 1 (add), active 1 and expected type 004.
        /// </summary>
        public static string GetAddKeyboardCommand()
        {
            // Keyboards are always requested for zone 0.
            return GetAddSensorCommand(0, SensorType.keyboard);
        }
        /// <summary>
        /// The owner id goes into the zone field of the request.
        /// </summary>
        public static string GetAddBrelokCommand(int ownerId)
        {
            // A brelok request is an ordinary add command with expected type 000; only the zone
            // field differs, carrying the owner number given here.
            return GetAddSensorCommand(ownerId, SensorType.brelok);
        }
        /// <summary>
        /// Leaves action at its default of 0, which is neither add nor delete. The result is
        /// "SETc000000000": zone 0, action 0, inactive, type 0.
        /// </summary>
        public static string GetDisableCommand()
        {
            RadioSensorCommand command = new RadioSensorCommand();
            command.active = false;
            return command.ToString();
        }
        /// <summary>
        /// messageId is zero-based and goes out one-based with two digits. Example: (true, false,
        /// 4) gives "SETvA05". "C" marks a common message and "A" any other.
        /// </summary>
        public static string GetVoiceCommand(bool write, bool commonMessage, int messageId)
        {
            // The "00" format pads ids 1..9 with a zero. A messageId of 99 or more gives a
            // three-digit id such as "100", which makes the command one character longer.
            int id = messageId + 1;
            string result = "";
            string messageType = "C";
            if (!commonMessage)
                messageType = "A";
            if (write)
            {
                // Write and read requests differ only in the "SET"/"GET" prefix; the type letter
                // and the one-based number are the same for both.
                result = "SETv" + messageType + id.ToString("00");
            }
            else
            {
                result = "GETv" + messageType + id.ToString("00");
            }
            return result;
        }
        /// <summary>
        /// Request list for a full read, in this fixed order. The loop bounds are the numbers of
        /// each entity on the panel, and ids start at 1 here.
        /// </summary>
        public static List<string> GetAllReadCommands(ConfiguratorTypes type)
        {
            // The type argument is not consulted, so every configurator kind gets the same list of
            // 70 requests in the same order.
            List<string> ret = new List<string>();
            // Owner.Request formats its id with two digits, so these are "GET001" to "GET010".
            for (int i = 1; i <= 10; i++)
                ret.Add(Owner.Request(i));
            // WiredZone.Request writes one digit, giving "GET11" to "GET13"; the "0" format would
            // give two digits for ids above 9.
            for (int i = 1; i <= 3; i++)
                ret.Add(WiredZone.Request(i));
            // RadioZone ids are two digits, so these are "GETw01" to "GETw12".
            for (int i = 1; i <= 12; i++)
                ret.Add(RadioZone.Request(i));
            // ADC zones give "GET21" and "GET22"; the temperature and signal loops below give
            // "GETt1", "GETt2", "GETs1" and "GETs2".
            for (int i = 1; i <= 2; i++)
                ret.Add(ADCZone.Request(i));
            for (int i = 1; i <= 2; i++)
                ret.Add(TempZone.Request(i));
            for (int i = 1; i <= 2; i++)
                ret.Add(SignalZone.Request(i));
            // Outputs give "GET31" to "GET34", and the power loop below gives "GETp1" to "GETp4".
            for (int i = 1; i <= 4; i++)
                ret.Add(Exit.Request(i));
            for (int i = 1; i <= 4; i++)
                ret.Add(PowerZone.Request(i));
            // Keys use two digits: "GETi01" to "GETi20".
            for (int i = 1; i <= 20; i++)
                ret.Add(IButton.Request(i));
            // Notification masks for the ten owners: "GET401" to "GET410".
            for (int i = 1; i <= 10; i++)
                ret.Add(OwnerNotiffs.Request(i));
            // The general settings have no id and are requested once, as the last entry.
            ret.Add(Others.Request());
            return ret;
        }
        /// <summary>
        /// Temperatures are sign-magnitude bytes. Bit 0x80 is the sign and the low 7 bits are the
        /// value. Example: 0x85 (133) gives -5, and 5 gives 5. The range is -127..127.
        /// </summary>
        public static short UnpackTempValue(byte packedValue)
        {
            short res = 0;
            // Only the top bit is tested, so 0x80 alone gives -0, which is 0; the encoding has two
            // forms of zero and both decode to 0.
            if ((packedValue & 0x80) == 0x80)
            {
                // The magnitude is at most 127, so negating it in a short cannot overflow.
                res = (short)(packedValue & 0x7f);
                res *= -1;
            }
            else
            {
                res = (short)(packedValue & 0x7f);
            }
            return res;
        }
        /// <summary>
        /// One catalogue entry. FirstByte is the top byte of a device code, and DevType is the type
        /// code the device itself reports.
        /// </summary>
        public class RadioSensorType
        {
            /// <summary>
            /// Public mutable fields; since each catalogue call builds new entries, changing one
            /// affects only the list it came from.
            /// </summary>
            public byte FirstByte;
            public string Name;
            public byte DevType;
            /// <summary>
            /// The constructor is the only one and always assigns SensType, so the undef
            /// initializer is replaced by whatever the caller passes.
            /// </summary>
            public SensorType SensType = SensorType.undef;
            
            public RadioSensorType(byte firstByte, string name, byte devType, SensorType sensType)
            {
                FirstByte = firstByte;
                Name = name;
                DevType = devType;
                SensType = sensType;
            }
            /// <summary>
            /// Returns only the model name, so a list of these entries prints as the catalogue
            /// names.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
        }
        /// <summary>
        /// Implicit values 0..4 in declaration order. Only brelok, keyboard and undef map to the
        /// panel codes SENSORS_TYPE_BRELOK, SENSORS_TYPE_KEYBOARD and SENSORS_TYPE_UNDEF, and
        /// sensor and button have no code of their own.
        /// </summary>
        public enum SensorType
        {
            brelok,
            keyboard,
            sensor,
            undef,
            button
        }
        /// <summary>
        /// Filled from the character at index 178 of the Others reply: 'S' gives Simple, 'A' gives
        /// Advanced, anything else Unknown.
        /// </summary>
        public enum SWTypes
        {
            Simple = 0,
            Advanced = 1,
            Unknown = 2
        }
        /// <summary>
        /// Parses a "fwdc" message: 8 hex digits of code at position 4, then three-digit device
        /// type, action and expected type. Action 1 means add, and every other value means delete.
        /// </summary>
        public class ForwardedMessage
        {
            /// <summary>
            /// Parsed from eight hex digits, so the whole 32-bit range fits; its top byte is what
            /// GetRadioSensorTypeByCode uses to pick the catalogue entry.
            /// </summary>
            public uint code_crc16;
            public byte DevType;
            public RadioSensorCommand Command = new RadioSensorCommand();
            /// <summary>
            /// Default kept when the expected-type field matches none of the three constants
            /// checked below.
            /// </summary>
            public SensorType ExpectedType = SensorType.sensor;
            public ForwardedMessage(string message)
            {
                // The first read position, 4, equals the length of the Filter string. Example:
                // "fwdcD0123456002001255" gives code 0xD0123456, device type 2, action add and
                // expected type undef. A non-hex character makes Convert.ToUInt32 throw.
                code_crc16 = Convert.ToUInt32(message.Substring(4, 8), 16);
                DevType = Convert.ToByte(message.Substring(12, 3));
                byte action = Convert.ToByte(message.Substring(15, 3));
                Command.action = RadioSensorCommand.Type.delete;
                if (action == 1)
                    Command.action = RadioSensorCommand.Type.add;

                // Convert.ToByte throws when the three digits exceed 255, so a field such as "300"
                // stops the parse here.
                byte expected_type = Convert.ToByte(message.Substring(18, 3));
                // An expected type matching none of the three constants leaves ExpectedType at
                // sensor.
                if (expected_type == SENSORS_TYPE_BRELOK)
                    ExpectedType = SensorType.brelok;
                if (expected_type == SENSORS_TYPE_KEYBOARD)
                    ExpectedType = SensorType.keyboard;
                if (expected_type == SENSORS_TYPE_UNDEF)
                    ExpectedType = SensorType.undef;
            }
            public static string Filter = "fwdc";
        }
        /// <summary>
        /// Parses an "stmr" message: seconds left at position 4 and expected type at position 7.
        /// Types other than brelok or keyboard leave DevType at sensor.
        /// </summary>
        public class RadioCommandTimerTick
        {
            /// <summary>
            /// Three-digit field, so values up to 255 fit; Convert.ToByte throws on larger numbers.
            /// Example: "stmr030004" gives 30 seconds and keyboard.
            /// </summary>
            public byte TimeLeft = 0;
            public SensorType DevType = SensorType.sensor;
            public RadioCommandTimerTick(string message)
            {
                TimeLeft = Convert.ToByte(message.Substring(4, 3));
                // Unlike ForwardedMessage, 255 is not mapped to undef here, so an any-type request
                // is reported as sensor.
                byte expected_type = Convert.ToByte(message.Substring(7, 3));
                if (expected_type == SENSORS_TYPE_BRELOK)
                    DevType = SensorType.brelok;
                if (expected_type == SENSORS_TYPE_KEYBOARD)
                    DevType = SensorType.keyboard;
            }
            public static string Filter = "stmr";
        }
        public class HWInfo
        {
            /// <summary>
            /// The parameterless constructor keeps Unknown, so ToString on such an object gives
            /// "SEThU".
            /// </summary>
            public ConfiguratorTypes ConfigType = ConfiguratorTypes.Unknown;
            
            public HWInfo(){}
            /// <summary>
            /// The configurator kind is the single character at index 3: 'S' or 'A'. Shorter
            /// messages and other characters give Unknown.
            /// </summary>
            public HWInfo(string message)
            {
                // A message of exactly four characters is enough; "HWIS" gives Simple and "HWIA"
                // gives Advanced.
                ConfigType = ConfiguratorTypes.Unknown;
                if (message.Length >= 4)
                {
                    // Matching is case-sensitive, so a lower-case 's' or 'a' gives Unknown.
                    switch (message[3])
                    {
                        case ('S'): ConfigType = ConfiguratorTypes.Simple; break;
                        case ('A'): ConfigType = ConfiguratorTypes.Advanced; break;
                        default: ConfigType = ConfiguratorTypes.Unknown; break;
                    }
                }
            }
            public static string RequestHWInfo()
            {
                // Read request for the configurator kind; the reply is matched by the "HWI" Filter
                // and parsed by HWInfo(string).
                return "GETh";
            }
            public override string ToString()
            {
                // Writes the same letters the parser reads, so a parsed object re-emits its kind
                // after "SETh". The default branch writes "U" for any ConfiguratorTypes value
                // other than the three named cases.
                string result = "SETh";
                switch (ConfigType)
                { 
                    case(ConfiguratorTypes.Advanced):
                        result += "A";
                        break;
                    case (ConfiguratorTypes.Simple):
                        result += "S";
                        break;
                    case (ConfiguratorTypes.Unknown):
                        result += "U";
                        break;
                    default:
                        result += "U";
                        break;
                }
                return result;
            }
            public static string Filter = "HWI";

        }
        /// <summary>
        /// Learn or disable request for a radio device. ToString writes a 3-digit zone, the numeric
        /// action, the active flag and a 3-digit expected type.
        /// </summary>
        public class RadioSensorCommand
        {
            /// <summary>
            /// add and delete become the digits 1 and 2 in the command; no member has the value 0,
            /// which is what a new command holds.
            /// </summary>
            public enum Type
            {
                add = 1,
                delete = 2
            }
            /// <summary>
            /// Starts at 0 because fields of a new object are zeroed, so a command whose action is
            /// never set is written with the digit 0.
            /// </summary>
            public Type action;
            public bool config;
            public bool active;
            public byte zone_num;
            /// <summary>
            /// sensor_id and config are not written by ToString.
            /// </summary>
            public byte sensor_id; 
            public byte expected_type;

            public RadioSensorCommand(){}

            public override string ToString()
            {
                string result = "";
                result = "SETc";
                // zone_num is a byte, so "000" always gives exactly three digits; with a one-digit
                // action the whole command is 12 characters.
                result += zone_num.ToString("000");
                // Writes the enum's numeric value, so an unset action (0) is written as "0".
                result += Enum.Format(typeof(Type), action, "d");
                result += (active) ? "1" : "0";
                result += expected_type.ToString("000");
                return result;
            }
            
        }
        /// <summary>
        /// Parses the "GETN" environment report. Every field sits at a fixed offset, and voltages
        /// are raw bytes scaled by ADCZone.ByteToVoltage.
        /// </summary>
        [Serializable]
        public class EnviromentState
        {
            /// <summary>
            /// Voltages below are in volts after ADCZone.ByteToVoltage, not raw readings.
            /// </summary>
            public float curr_voltage;
            public short curr_temp = 0;
            /// <summary>
            /// After parsing this is negative or zero, on the -(113 - 2r) scale that the signal
            /// thresholds below also use.
            /// </summary>
            public short curr_signal;
            public enum BatType
            {
                no_bat = 0,
                bat_ext = 1,
                bat_int = 2
            }
            public BatType bat_type;
            public float bat_voltage;
            public UInt16 money_last_balance;
            public short gsm_low_sig;
            public short gsm_no_sig;
            public float out_voltage;
            public float ext_power_off_voltage;
            public float low_bat_treshold;
            public float off_bat_treshold;
            public short low_temp_alarm;
            public short low_temp_activate;
            public short high_temp_alarm;
            public short high_temp_activate;
            public UInt16 moneyTreshold;
            public float adc_low_treshold;
            public float adc_high_treshold;
            public EnviromentState(string message)
            {
                // Fields start at index 6, the length of the "estate" Filter string. Example: a
                // raw field of "200" gives about 13.29 V.
                curr_voltage = Multizone_HW3.ADCZone.ByteToVoltage(Byte.Parse(message.Substring(6, 3)));

                // A three-digit sign-magnitude byte; UnpackTempValue turns 0x85 into -5 and 5 into
                // 5.
                byte packed_temp = Byte.Parse(message.Substring(9, 3));
                curr_temp = Multizone_HW3.UnpackTempValue(packed_temp);
                
                // The raw signal r becomes -(113 - 2r). Example: r = 20 gives -73. The byte cast
                // keeps this correct only for r up to 56. Above that the subtraction wraps, for
                // example r = 57 gives 255 and then -255.
                curr_signal = (byte)(113 - Byte.Parse(message.Substring(12, 3)) * 2);
                curr_signal *= -1;
                // Battery kind: 1 is external and 2 internal, and any other code, 0 included,
                // leaves no_bat.
                byte bat_type_val = Byte.Parse(message.Substring(15, 3));
                bat_type = BatType.no_bat;
                if (bat_type_val == 1)
                    bat_type = BatType.bat_ext;
                if (bat_type_val == 2)
                    bat_type = BatType.bat_int;
                bat_voltage = Multizone_HW3.ADCZone.ByteToVoltage(Byte.Parse(message.Substring(18, 3)));
                out_voltage = Multizone_HW3.ADCZone.ByteToVoltage(Byte.Parse(message.Substring(21, 3)));
                // A zero reading means no output and stays 0. Any other reading has VoltageDropOut
                // (0.7) added.
                if (out_voltage > 0)
                    out_voltage = (float)(out_voltage + Multizone_HW3.VoltageDropOut);
                // The balance is a 5-digit field, 0..65535.
                money_last_balance = UInt16.Parse(message.Substring(24, 5));
                // Parsed as a byte and kept in a short so the negation below can be held; the same
                // steps apply to gsm_no_sig at index 32.
                gsm_low_sig = Byte.Parse(message.Substring(29, 3));
                // The signal thresholds use the same -(113 - 2r) conversion as curr_signal.
                gsm_low_sig = (byte)(113 - gsm_low_sig * 2);
                gsm_low_sig *= -1;
                gsm_no_sig = Byte.Parse(message.Substring(32, 3));
                gsm_no_sig = (byte)(113 - gsm_no_sig * 2);
                gsm_no_sig *= -1;
                // External power-off and the two battery thresholds use the same volts-per-step
                // scale. Example: raw 120 gives about 7.97 V.
                ext_power_off_voltage = Multizone_HW3.ADCZone.ByteToVoltage(Byte.Parse(message.Substring(35, 3)));
                low_bat_treshold = Multizone_HW3.ADCZone.ByteToVoltage(Byte.Parse(message.Substring(38, 3)));
                off_bat_treshold = Multizone_HW3.ADCZone.ByteToVoltage(Byte.Parse(message.Substring(41, 3)));
                // A five-digit field like money_last_balance; UInt16.Parse throws on values above
                // 65535.
                moneyTreshold = UInt16.Parse(message.Substring(44, 5));

                // The four temperature limits are sign-magnitude bytes. Example: "129" decodes to
                // -1 and "090" to 90.
                packed_temp = Byte.Parse(message.Substring(49, 3));
                low_temp_alarm = Multizone_HW3.UnpackTempValue(packed_temp);
                packed_temp = Byte.Parse(message.Substring(52, 3));
                low_temp_activate = Multizone_HW3.UnpackTempValue(packed_temp);
                packed_temp = Byte.Parse(message.Substring(55, 3));
                high_temp_alarm = Multizone_HW3.UnpackTempValue(packed_temp);
                packed_temp = Byte.Parse(message.Substring(58, 3));
                high_temp_activate = Multizone_HW3.UnpackTempValue(packed_temp);
                
                // The ADC limits at 61 and 64 are the last fields, so the message must be at least
                // 67 characters or Substring throws.
                adc_low_treshold = Multizone_HW3.ADCZone.ByteToVoltage(Byte.Parse(message.Substring(61, 3)));
                adc_high_treshold = Multizone_HW3.ADCZone.ByteToVoltage(Byte.Parse(message.Substring(64, 3)));

            }
            public static string Request()
            {
                string result = "";
                // Read request; the reply is recognised by the "estate" Filter string, not by this
                // command text.
                result = "GETN";
                return result;
            }
            public static string Filter = "estate";
        }
        /// <summary>
        /// Radio sensor record from a "sens" reply. It also carries the panel's answer to an add or
        /// delete request in result_message.
        /// </summary>
        [Serializable]
        public class RadioSensor
        {
            /// <summary>
            /// Holds a slot number in a normal record and a status code in a reply to an add or
            /// delete request.
            /// </summary>
            public byte sensor_num;   
            public byte zone_id;
            public UInt32 code_crc16;
            public byte pos_in_zone;
            public Boolean active;
            public Boolean action;
            public byte sensor_type;
            /// <summary>
            /// Private; kept equal to the name length by the Name setter, except for the moment the
            /// parser stores the wire length before decoding.
            /// </summary>
            private byte NameLength;
            public byte cmd;
            public byte bat;
            public byte sig;
            public byte type;
            public byte last_sig;
            public byte last_state;
            public byte last_bat;
            /// <summary>
            /// Like every name in this file, the name is cut to NAME_MAX_LEN and the stored length
            /// is kept in step.
            /// </summary>
            public string Name
            {
                get { return _name; }
                set
                {
                    if (value.Length > NAME_MAX_LEN)
                    {
                        _name = value.Substring(0, NAME_MAX_LEN);
                    }
                    else
                    {
                        _name = value;
                    }
                    NameLength = (byte)_name.Length;
                }
            }
            string _name = "Раддат";
            /// <summary>
            /// Defaults stay in place for any field the message does not carry, for example all
            /// device fields when message_type is not 1.
            /// </summary>
            public byte message_type = 0;
            public bool answer_to_config = false;
            public bool add_sensor = false;
            public string result_message = "NotDefined";
            public RadioSensor(string message)
            {
                // The digit at index 4 is the message type. Only type 1 carries the device fields,
                // and other types leave them at their defaults.
                message_type = (byte)(message[4] - 0x30);
                sensor_num = Convert.ToByte(message.Substring(5, 3));
                // Convert.ToBoolean of an int is true for any nonzero value, so any character
                // other than '0' sets these flags, not only '1'.
                answer_to_config = Convert.ToBoolean(message[8] - 0x30);
                add_sensor = Convert.ToBoolean(message[9] - 0x30);
                // Both branches read the same layout, so a slot number of 60 or more, such as a
                // status code, still parses the full record.
                if (message_type == 1)
                {
                   if (sensor_num < 60)
                    {
                        // Layout: code 10..17, signal 18..20, active 21, zone 22..24, position
                        // 25..27, type 28..30, battery 31..33, state 34..36, name length 37..38
                        // and name 39..68, so a type 1 message needs at least 69 characters.
                        code_crc16 = Convert.ToUInt32(message.Substring(10, 8), 16);
                        last_sig = Convert.ToByte(message.Substring(18, 3));
                        active = Convert.ToBoolean(message[21] - 0x30);
                        zone_id = Convert.ToByte(message.Substring(22, 3));
                        pos_in_zone = Convert.ToByte(message.Substring(25, 3));
                        sensor_type = Convert.ToByte(message.Substring(28, 3));
                        last_bat = Convert.ToByte(message.Substring(31, 3));
                        last_state = Convert.ToByte(message.Substring(34, 3));
                        // Clearing first resets the stored length before the real length is read
                        // from the message.
                        Name = "";
                        NameLength = byte.Parse(message.Substring(37, 2));
                       // The decoded text goes through the Name setter, so it is cut to
                       // NAME_MAX_LEN and NameLength is replaced by the decoded length.
                       Name = TextProcessing.DecodeSMSText(message.Substring(39, NAME_MAX_LEN * 2), NameLength);
                    }
                    else
                    {
                        code_crc16 = Convert.ToUInt32(message.Substring(10, 8), 16);
                        last_sig = Convert.ToByte(message.Substring(18, 3));
                        active = Convert.ToBoolean(message[21] - 0x30);
                        zone_id = Convert.ToByte(message.Substring(22, 3));
                        pos_in_zone = Convert.ToByte(message.Substring(25, 3));
                        sensor_type = Convert.ToByte(message.Substring(28, 3));
                        last_bat = Convert.ToByte(message.Substring(31, 3));
                        last_state = Convert.ToByte(message.Substring(34, 3));
                        Name = "";
                        NameLength = byte.Parse(message.Substring(37, 2));
                        Name = TextProcessing.DecodeSMSText(message.Substring(39, NAME_MAX_LEN * 2), NameLength);
                    }
                }
                // Set after parsing, so a parsed record never carries an action taken from the
                // wire.
                action = false;
                // When this is a reply to an add or delete, sensor_num holds either a slot or a
                // status code. Add: below 60 means added, 0xff means the code is already in use,
                // 0x7f means no room, 0x64 means it is added once settings are written. Delete:
                // below 10 means deleted, 0xff means not found.
                if (answer_to_config)
                {
                    if (add_sensor)
                    {
                        // The tests are separate ifs, but 0xff, 0x7f and 0x64 are all 60 or more,
                        // so at most one message is chosen. A status of 60 or more that matches
                        // none of them keeps "NotDefined".
                        if (sensor_num < 60)
                            result_message = "Датчик добавлен, ID=" + code_crc16.ToString("X8");
                        if (sensor_num == 0xff)
                            result_message = "Датчик не добавлен, код уже используется, ID=" + code_crc16.ToString("X8");
                        if (sensor_num == 0x7f)
                            result_message = "Датчик не добавлен, нет места, ID=" + code_crc16.ToString("X8");
                        if (sensor_num == 0x64)
                            result_message = "Датчик будет добавлен после записи настроек, ID=" + code_crc16.ToString("X8");
                    }
                    else
                    {
                        // Delete replies use a bound of 10 rather than 60, so numbers from 10 to
                        // 254 leave "NotDefined".
                        if (sensor_num < 10)
                            result_message = "Датчик удален, ID=" + code_crc16.ToString("X8");
                        if (sensor_num == 0xff)
                            result_message = "Датчик не удален, код не найден, ID=" + code_crc16.ToString("X8");
                    }    
                }
            }
            public static string Filter = "sens";
            /// <summary>
            /// Empty slot: inactive with zone 0xff and code 0.
            /// </summary>
            public RadioSensor(byte id)
            {
                // Empty slot: Name keeps its field default and signal, type, battery and state
                // stay 0.
                sensor_num = id;
                active = false;
                zone_id = 0xff;
                code_crc16 = 0;
                pos_in_zone = 0;
                action = false;
            }

            /// <summary>
            /// "SETr" record. The field order here differs from the order the parser reads, so each
            /// side keeps its own layout.
            /// </summary>
            public override string ToString()
            {
                string result = "";
                // Outgoing layout: slot, code, position, active, signal, zone, type, then name
                // length and name. Example: an empty slot 2 starts "SETr002", then eight zeros for
                // the code, and carries zone 255 after the position, active and signal fields.
                result = "SETr" + sensor_num.ToString("000");
                // "X8" gives upper-case hex padded to eight digits, matching the eight characters
                // the parser reads with base 16.
                result += code_crc16.ToString("X8");
                result += pos_in_zone.ToString("000");
                result += (active) ? "1" : "0";
                result += last_sig.ToString("000");
                result += zone_id.ToString("000");
                result += sensor_type.ToString("000");
                TextProcessing.EncodedText encoded = TextProcessing.EncodeSMSText(Name, NAME_MAX_LEN, true);
                // The length written is the one EncodeSMSText reports, not Name.Length, and the
                // "00" format keeps it two digits only while it stays below 100.
                result += encoded.Length.ToString("00");
                result += encoded.ConvertedText;
                return result;
            }

            public static string Request(int id)
            {
                string result = "";
                // Two-digit id: Request(5) gives "GETr05".
                result = "GETr" + id.ToString("00");
                return result;
            }

        }
        /// <summary>
        /// Key fob record from a "bcode" reply. The flags at 60 and 61 say whether this answers an
        /// add or delete request.
        /// </summary>
        [Serializable]
        public class BrelokCode
        {
            public byte brelok_num;
            /// <summary>
            /// Parsed from eight hex digits at 8..15, right after the three-digit slot.
            /// </summary>
            public UInt32 code_crc16;
            public Boolean active;
            byte NameLength;
            public bool main_btn_on;
            public bool secondary_btn_on;
            public bool alarm_btn_on;
            public bool off_btn_on;
            public Boolean exit1;
            public Boolean exit2;
            public Boolean exit3;
            public Boolean exit4;
            public byte voice_msg;
            public bool action_add;
            public string Name
            {
                get { return _name; }
                set 
                {
                    if (value.Length > NAME_MAX_LEN)
                    {
                        _name = value.Substring(0, NAME_MAX_LEN);
                    }
                    else
                    {
                        _name = value;
                    }
                    NameLength = (byte)_name.Length;
                }
            }
            /// <summary>
            /// Default name; the constructors and the parser replace it through the Name setter.
            /// </summary>
            string _name = "Brel";
            public bool answer_to_config = false;
            public bool add_brelok = false;
            public string result_message = "NotDefined";
            public BrelokCode(string message)
            {
                // The first read position, 5, equals the length of the "bcode" Filter string.
                brelok_num = Convert.ToByte(message.Substring(5, 3));
                code_crc16 = Convert.ToUInt32(message.Substring(8, 8), 16);
                active = Convert.ToBoolean(message[16] - 0x30);
                // Slots below 10 are real fobs, and only those carry the button, voice, output and
                // name fields. Status codes such as 0xff skip them, but the flags at 60 and 61 are
                // always read, so the message must reach at least index 61.
                if (brelok_num < 10)
                {
                    main_btn_on = Convert.ToBoolean(message[17] - 0x30);
                    secondary_btn_on = Convert.ToBoolean(message[18] - 0x30);
                    alarm_btn_on = Convert.ToBoolean(message[19] - 0x30);
                    off_btn_on = Convert.ToBoolean(message[20] - 0x30);
                    // Stored raw with its 0x80 flag; GetVoiceMsgFromByte turns 154 into "27".
                    voice_msg = Byte.Parse(message.Substring(21, 3));
                    exit1 = Convert.ToBoolean(message[24] - 0x30);
                    exit2 = Convert.ToBoolean(message[25] - 0x30);
                    exit3 = Convert.ToBoolean(message[26] - 0x30);
                    exit4 = Convert.ToBoolean(message[27] - 0x30);
                    Name = "";
                    // The name block runs from 30 to 59, so the action and answer flags at 60 and
                    // 61 follow it directly.
                    NameLength = byte.Parse(message.Substring(28, 2));
                    Name = TextProcessing.DecodeSMSText(message.Substring(30, NAME_MAX_LEN * 2), NameLength);

                }
                action_add = Convert.ToBoolean(message[60] - 0x30);
                answer_to_config = Convert.ToBoolean(message[61] - 0x30);
                if (answer_to_config)
                {
                    if (action_add)
                    {
                        // 0x7f and 0x64 are both 10 or more, so they never also match this slot
                        // test.
                        if (brelok_num < 10)
                            result_message = "Брелок добавлен, ID=" + code_crc16.ToString("X8");
                        if (brelok_num == 0xff)
                            result_message = "Брелок не добавлен, код уже используется, ID=" + code_crc16.ToString("X8");
                        // For fobs, both 0x7f and 0x64 are reported as added once settings are
                        // written.
                        if (brelok_num == 0x7f || brelok_num == 0x64)
                            result_message = "Брелок будет добавлен после записи настроек, ID=" + code_crc16.ToString("X8");
                    }
                    else
                    {
                        if (brelok_num < 10)
                            result_message = "Брелок удален, ID=" + code_crc16.ToString("X8");
                        if (brelok_num == 0xff)
                            result_message = "Брелок не удален, код не найден, ID=" + code_crc16.ToString("X8");
                    }
                }
            }
            public static string Filter = "bcode";
            /// <summary>
            /// Slots are zero-based and the default name shows id + 1, so slot 0 becomes "Брелок
            /// 1"; the exits stay off.
            /// </summary>
            public BrelokCode(byte id)
            {
                brelok_num = id;
                active = false;
                code_crc16 = 0;
                action_add = false;
                Name = "Брелок " + (id + 1).ToString();
                // 154 has bit 0x80 set, so it is voice message 27 (154 - 128 + 1).
                voice_msg = 154;
                main_btn_on = true;
                secondary_btn_on = true;
                off_btn_on = true;
                alarm_btn_on = true;
            }

            public override string ToString()
            {
                string result = "";
                // Fields go out in the parser's order from slot to name, but the four-character
                // prefix puts each one a position earlier than in the reply, and no action or
                // answer flags follow the name.
                result = "SETe" + brelok_num.ToString("000");
                result += code_crc16.ToString("X8");
                result += (active) ? "1" : "0";
                result += (main_btn_on) ? "1" : "0";
                result += (secondary_btn_on) ? "1" : "0";
                result += (alarm_btn_on) ? "1" : "0";
                result += (off_btn_on) ? "1" : "0";
                result += voice_msg.ToString("000");
                result += (exit1) ? "1" : "0";
                result += (exit2) ? "1" : "0";
                result += (exit3) ? "1" : "0";
                result += (exit4) ? "1" : "0";
                TextProcessing.EncodedText encoded = TextProcessing.EncodeSMSText(Name, NAME_MAX_LEN, true);
                result += encoded.Length.ToString("00");
                result += encoded.ConvertedText;
                return result;
            }

            public static string Request(int id)
            {
                string result = "";
                // Two-digit id: Request(1) gives "GETe01"; ids of 100 or more widen the request.
                result = "GETe" + id.ToString("00");
                return result;
            }
        }
        /// <summary>
        /// Keyboard record from a "kcode" reply. The button group fields are bit masks in the
        /// format of GetGroupsFromString.
        /// </summary>
        [Serializable]
        public class KeyboardCode
        {
            /// <summary>
            /// Holds a slot in a record and a status code in a reply to an add or delete request.
            /// </summary>
            public byte num;
            public UInt32 code_crc16;
            public Boolean active;
            public Boolean action_add;
            /// <summary>
            /// Group masks for the four buttons, decoded to text by GetGroupsStirngFromByte; 5
            /// means groups 0 and 2.
            /// </summary>
            public byte main_btn_groups;
            public byte secondary_btn_groups;
            public byte alarm_btn_groups;
            public byte off_btn_groups;
            public bool main_btn_on;
            public bool secondary_btn_on;
            public bool alarm_btn_on;
            public bool off_btn_on;
            public byte voice_msg;
            public Boolean exit1;
            public Boolean exit2;
            public Boolean exit3;
            public Boolean exit4;
            public byte last_sig;
            public byte last_bat;
            byte NameLength;
            public string Name
            {
                get { return _name; }
                set 
                {
                    if (value.Length > NAME_MAX_LEN)
                    {
                        _name = value.Substring(0, NAME_MAX_LEN);
                    }
                    else
                    {
                        _name = value;
                    }
                    NameLength = (byte)_name.Length;
                }
            }
            public bool answer_to_config = false;
            public bool add_brelok = false;
            public string result_message = "NotDefined";
            string _name = "keyb";
            public KeyboardCode(string message)
            {
                // Unlike BrelokCode, the add and answer flags come first, at 5 and 6, right after
                // the five-character "kcode" Filter string and before the slot at 7..9.
                action_add = Convert.ToBoolean(message[5] - 0x30);
                answer_to_config = Convert.ToBoolean(message[6] - 0x30);
                num = Convert.ToByte(message.Substring(7, 3));
                code_crc16 = Convert.ToUInt32(message.Substring(10, 8), 16);
                active = Convert.ToBoolean(message[18] - 0x30);
                // Three-digit decimal bytes; Convert.ToByte throws for values above 255.
                main_btn_groups = Convert.ToByte(message.Substring(19, 3));
                secondary_btn_groups = Convert.ToByte(message.Substring(22, 3));
                alarm_btn_groups = Convert.ToByte(message.Substring(25, 3));
                off_btn_groups = Convert.ToByte(message.Substring(28, 3));
                main_btn_on = Convert.ToBoolean(message[31] - 0x30);
                secondary_btn_on = Convert.ToBoolean(message[32] - 0x30);
                alarm_btn_on = Convert.ToBoolean(message[33] - 0x30);
                off_btn_on = Convert.ToBoolean(message[34] - 0x30);
                // Kept with its 0x80 flag, so 154 reads as message 27.
                voice_msg = Convert.ToByte(message.Substring(35, 3));
                
                exit1 = Convert.ToBoolean(message[38] - 0x30);
                exit2 = Convert.ToBoolean(message[39] - 0x30);
                exit3 = Convert.ToBoolean(message[40] - 0x30);
                exit4 = Convert.ToBoolean(message[41] - 0x30);
                // Raw readings, not percentages; GetSignalLevel and GetBatChargeLevel give the
                // scaled values for such bytes.
                last_sig = Convert.ToByte(message.Substring(42, 3));
                last_bat = Convert.ToByte(message.Substring(45, 3));
                Name = "";
                NameLength = byte.Parse(message.Substring(48, 2));
               
                // Every reply is parsed in full, status replies included, so the message must
                // reach index 79 (80 characters).
                Name = TextProcessing.DecodeSMSText(message.Substring(50, NAME_MAX_LEN * 2), NameLength);

                if (answer_to_config)
                {
                    if (action_add)
                    {
                        // Reply codes: below 10 is the slot, 0xff means the code is in use or not
                        // found, 0x7f means no room.
                        if (num < 10)
                            result_message = "Клавиатура добавлена, ID=" + code_crc16.ToString("X8");
                        if (num == 0xff)
                            result_message = "Клавиатура не добавлена, код уже используется, ID=" + code_crc16.ToString("X8");
                        if (num == 0x7f)
                            result_message = "Клавиатура не добавлена, нет места, ID=" + code_crc16.ToString("X8");

                    }
                    else
                    {
                        // Delete replies use the same bound of 10 and the 0xff code as for add,
                        // with no no-room case.
                        if (num < 10)
                            result_message = "Клавиатура удалена, ID=" + code_crc16.ToString("X8");
                        if (num == 0xff)
                            result_message = "Клавиатура не удалена, код не найден, ID=" + code_crc16.ToString("X8");
                    }
                }
            }
            public static string Filter = "kcode";
            
            /// <summary>
            /// The default name shows id + 1, so slot 0 is "Клав. 1"; groups stay 0 and all buttons
            /// and exits are off.
            /// </summary>
            public KeyboardCode(byte id)
            {
                num = id;
                active = false;
                code_crc16 = 0;
                action_add = false;
                Name = "Клав. " + (id + 1).ToString();
            }
            
            /// <summary>
            /// The slot number is written with 2 digits here, while other records use 3.
            /// </summary>
            public override string ToString()
            {
                string result = "";
                result = "SETk";
                result += num.ToString("00");
                // Outgoing order differs from the reply: the groups and buttons come before the
                // code and active flag, and there are no add or answer flags.
                result += main_btn_groups.ToString("000");
                result += secondary_btn_groups.ToString("000");
                result += alarm_btn_groups.ToString("000");
                result += off_btn_groups.ToString("000");
                result += (main_btn_on) ? "1" : "0";
                result += (secondary_btn_on) ? "1" : "0";
                result += (alarm_btn_on) ? "1" : "0";
                result += (off_btn_on) ? "1" : "0";
                result += voice_msg.ToString("000");
                // The code follows the voice message here, while the reply carries it right after
                // the slot.
                result += code_crc16.ToString("X8");
                result += (active) ? "1" : "0";
                result += (exit1) ? "1" : "0";
                result += (exit2) ? "1" : "0";
                result += (exit3) ? "1" : "0";
                result += (exit4) ? "1" : "0";
                TextProcessing.EncodedText encoded = TextProcessing.EncodeSMSText(Name, NAME_MAX_LEN, true);
                result += encoded.Length.ToString("00");
                result += encoded.ConvertedText;
                return result;
            }

            public static string Request(int id)
            {
                string result = "";
                // Two-digit id: Request(3) gives "GETk03".
                result = "GETk" + id.ToString("00");
                return result;
            }
        }
        /// <summary>
        /// Owner (phone contact) record: "SET0" to write, "owner" reply to read.
        /// </summary>
        [Serializable]
        public class Owner
        {
            public int Id;
            string _Phone = "";
            /// <summary>
            /// Set by the parser and reset by the constructor; ToString computes its own length
            /// from Phone instead of using this field.
            /// </summary>
            byte phone_len;
            public bool call;
            public bool sms;
            public bool zone_1;
            public bool zone_2;
            public bool zone_3;
            public bool zone_4;
            public bool ext_ADC_1;
            public bool w_zone_1;
            public bool w_zone_2;
            public bool w_zone_3;
            public bool w_zone_4;
            public bool w_zone_5;
            public bool w_zone_6;
            public bool w_zone_7;
            public bool w_zone_8;
            public bool w_zone_9;
            public bool w_zone_10;
            public bool w_zone_11;
            public bool w_zone_12;
            /// <summary>
            /// Gates the Phone getter and decides whether ToString writes the digits or a block of
            /// 'a' characters.
            /// </summary>
            public bool owner_on;
            public bool turn_alarm_on;
            public bool turn_alarm_off;
            public bool set_system;
            public bool auto_answer;
            public bool on_off_guard;
            public bool exit_1;
            public bool exit_2;
            public bool exit_3;
            public bool exit_4;
            /// <summary>
            /// Reads as "" while the owner is disabled, whatever is stored.
            /// </summary>
            public string Phone
            {
                get 
                {
                    if (!owner_on)
                        return "";
                    else
                        return _Phone;
                }
                set 
                {
                    // Only accepts 4..13 characters starting with '+'. Anything else is ignored
                    // and leaves the previous number and owner_on unchanged, so "" never disables
                    // an owner.
                    if (value.Length > 3 && value.Length <= (22 - 9) && value.StartsWith("+"))
                    {
                        // The number is stored as given, hyphens included; ToString strips hyphens
                        // before writing, and the length check here counts them.
                        _Phone = value;
                        owner_on = true;
                    }
                }
            }
            byte NameLength;
            public string Name
            {
                get { return _name; }
                set 
                {
                    if (value.Length > NAME_MAX_LEN)
                    {
                        _name = value.Substring(0, NAME_MAX_LEN);
                    }
                    else
                    {
                        _name = value;
                    }
                    NameLength = (byte)_name.Length;
                }
            }
            string _name = "хозяин";
            /// <summary>
            /// Only "Стоп этот номер" and "Стоп все" are kept, and any other text becomes
            /// "Игнорировать". These strings are the codes 1, 2 and 0 in the message.
            /// </summary>
            public string action_answer
            {
                get { return _action_answer; }
                set 
                {
                    // Case-sensitive exact match, so text that differs by case or spacing becomes
                    // "Игнорировать".
                    switch(value)
                    {
                        case ("Стоп этот номер"):
                        case ("Стоп все"):
                            _action_answer = value; break;
                        default:
                            _action_answer = "Игнорировать" ; break;
                    }
                }
            }
            public string action_reject
            {
                get { return _action_reject; }
                set 
                {
                    switch (value)
                    {
                        case ("Стоп этот номер"):
                        case ("Стоп все"):
                            _action_reject = value; break;
                        default:
                            _action_reject = "Игнорировать"; break;
                    }
                }
            }
            string _action_answer = "Игнорировать";
            string _action_reject = "Игнорировать";
            /// <summary>
            /// These masks are not part of the SET0 command or the owner reply; only the
            /// constructor sets them.
            /// </summary>
            public int call_notiffs;
            public int sms_notiffs;
            public bool low_sig;
            public bool no_sig;
            public bool temp;
            /// <summary>
            /// Group mask written and read as three digits, like the zone group fields.
            /// </summary>
            public byte groups_no;
            public bool power;
            public bool alarm_button;
            public bool s_tamper;
            public bool s_battery;
            public bool s_test;
            public bool s_jamming;
            public Owner(int id)
            {
                Id = id;
                // The setter ignores "", so _Phone stays "", and Phone reads "" because owner_on is
                // false.
                Phone = "";
                phone_len = 0;
                // Defaults: calls and SMS on, all zones and the ADC input reported, control rights
                // on, outputs off, and owner_on false until a valid number is set.
                call = true;
                sms = true;
                zone_1 = true;
                zone_2 = true;
                zone_3 = true;
                zone_4 = true;
                ext_ADC_1 = true;
                w_zone_1 = true;
                w_zone_2 = true;
                w_zone_3 = true;
                w_zone_4 = true;
                w_zone_5 = true;
                w_zone_6 = true;
                w_zone_7 = true;
                w_zone_8 = true;
                w_zone_9 = true;
                w_zone_10 = true;
                w_zone_11 = true;
                w_zone_12 = true;
                owner_on = false;
                turn_alarm_on = true;
                turn_alarm_off = true;
                set_system = true;
                auto_answer = true;
                on_off_guard = false;
                exit_1 = false;
                exit_2 = false;
                exit_3 = false;
                exit_4 = false;
                action_answer = "Стоп все";
                action_reject = "Стоп этот номер";
                // Name is "Хозяин 1" for id 0, well under NAME_MAX_LEN.
                Name = "Хозяин " + (id + 1).ToString();
                call_notiffs = 0;
                // One bit per owner. Owner 3 gets 8, so by default each owner gets SMS for its own
                // events.
                sms_notiffs = (UInt16)(1 << id);
                low_sig = false;
                no_sig = true;
                temp = true;
                groups_no = 0;
                power = true;
                alarm_button = true;
                s_tamper = true;
                s_battery = true;
                s_test = true;
                s_jamming = true;
            }
            public override string ToString()
            {
                string result = "";
                // Ids are zero-based here and one-based in the message. Request takes the
                // one-based number directly.
                result = "SET0" + (Id + 1).ToString("00");
                
                string helpString = "";
                
                // The enabled flag follows the two-digit id, just as the reply has it at index 7.
                result += (owner_on) ? "1" : "0";
                helpString = Phone;
                // Phone reads "" while owner_on is false, so a disabled owner writes the length
                // "00".
                helpString = helpString.Replace("-", "");
                // The length counts the '+'. The loop below starts at index 1, so the '+' itself
                // is not sent and the digits fill 12 positions padded with 'a'.
                result += helpString.Length.ToString("00");
                // A disabled owner sends 12 'a' characters for the number.
                if (!owner_on)
                {
                    // Both branches write exactly 12 characters, for i from 1 to 12, so the phone
                    // block keeps its width whatever the number.
                    for (int i = 1; i < (22 - 9); i++)
                    {
                        result += "a";
                    }
                }
                else
                {
                    for (int i = 1; i < (22 - 9); i++)
                    {
                        // Example: "+1234" has length 5, so digits 1..4 are written and 8 'a'
                        // follow; "+380501234567" has length 13 and fills all 12 positions with
                        // digits.
                        if (i < helpString.Length)
                        {
                            result += helpString[i].ToString();
                        }
                        else
                            result += "a";
                    }
                }
                
                // In the command the phone block is 12 characters wide; in the reply the digits
                // sit at every second position up to 33, so call and sms are at 34 and 35 there.
                result += (call) ? "1" : "0";
                result += (sms) ? "1" : "0";

                result += (zone_1) ? "1" : "0";
                result += (zone_2) ? "1" : "0";
                result += (zone_3) ? "1" : "0";
                result += (zone_4) ? "1" : "0";
                result += (ext_ADC_1) ? "1" : "0";
                result += (w_zone_1) ? "1" : "0";
                result += (w_zone_2) ? "1" : "0";
                result += (w_zone_3) ? "1" : "0";
                result += (w_zone_4) ? "1" : "0";
                result += (w_zone_5) ? "1" : "0";
                result += (w_zone_6) ? "1" : "0";
                result += (w_zone_7) ? "1" : "0";
                result += (w_zone_8) ? "1" : "0";
                result += (w_zone_9) ? "1" : "0";
                result += (w_zone_10) ? "1" : "0";
                result += (w_zone_11) ? "1" : "0";
                result += (w_zone_12) ? "1" : "0";

                result += (turn_alarm_on) ? "1" : "0";
                result += (turn_alarm_off) ? "1" : "0";
                result += (set_system) ? "1" : "0";
                result += (auto_answer) ? "1" : "0";
                result += (on_off_guard) ? "1" : "0";

                result += (exit_1) ? "1" : "0";
                result += (exit_2) ? "1" : "0";
                result += (exit_3) ? "1" : "0";
                result += (exit_4) ? "1" : "0";
                // Outgoing order is answer then reject. The parser reads reject at 62 and answer
                // at 63.
                if (action_answer == "Стоп этот номер")
                {
                    result += "1";
                } else
                if (action_answer == "Стоп все")
                {
                    result += "2";
                }
                else
                {
                    result += "0";
                }
                if (action_reject == "Стоп этот номер")
                {
                    result += "1";
                }
                else
                if (action_reject == "Стоп все")
                {
                    result += "2";
                }
                else
                {
                    result += "0";
                }
                // After the two action codes come the signal and temperature flags, the
                // three-digit group mask, the status flags and the name, in the same order the
                // parser reads from 64 on.
                result += (low_sig) ? "1" : "0";
                result += (no_sig) ? "1" : "0";
                result += (temp) ? "1" : "0";
                result += groups_no.ToString("000");
                result += (power) ? "1" : "0";
                result += (alarm_button) ? "1" : "0";
                result += (s_tamper) ? "1" : "0";
                result += (s_battery) ? "1" : "0";
                result += (s_test) ? "1" : "0";
                result += (s_jamming) ? "1" : "0";
                TextProcessing.EncodedText encoded = TextProcessing.EncodeSMSText(Name, NAME_MAX_LEN, true);
                result += encoded.Length.ToString("00");
                result += encoded.ConvertedText;

                return result;
            }
            public Owner(string message)
            {
                // The id is two digits at 5..6, taken as sent, with no -1.
                Id = Int32.Parse(message[5].ToString() + message[6].ToString());
                string value = "";
                owner_on = Convert.ToBoolean(message[7] - 0x30);
                // Two decimal digits giving the number's length with its '+'; byte.Parse throws on
                // anything else.
                phone_len = byte.Parse(message.Substring(8, 2));
                if (phone_len > 0)
                {
                    // The '+' is restored here because the reply carries only the digits.
                    value = "+";
                    // Phone digits are every second character from index 11. phone_len includes
                    // the '+', so phone_len - 1 digits are read. Example: phone_len 13 reads 12
                    // digits at 11, 13, ..., 33.
                    for (int i = 11; i < (phone_len - 1) * 2 + 11; i += 2)
                    {
                        // The round trip through int.Parse throws on any non-digit.
                        value += int.Parse(message[i].ToString()).ToString();
                    }
                }
                else
                    value = "";
                // A disabled owner gets no number even if digits were sent.
                if (!owner_on)
                    value = "";
                // The setter checks the rebuilt number again: one shorter than 4 or longer than 13
                // characters is ignored, leaving Phone empty, while owner_on keeps the parsed
                // value.
                Phone = value;
                call = Convert.ToBoolean(message[34] - 0x30);
                sms = Convert.ToBoolean(message[35] - 0x30);

                zone_1 = Convert.ToBoolean(message[36] - 0x30);
                zone_2 = Convert.ToBoolean(message[37] - 0x30);
                zone_3 = Convert.ToBoolean(message[38] - 0x30);
                zone_4 = Convert.ToBoolean(message[39] - 0x30);
                ext_ADC_1 = Convert.ToBoolean(message[40] - 0x30);
                w_zone_1 = Convert.ToBoolean(message[41] - 0x30);
                w_zone_2 = Convert.ToBoolean(message[42] - 0x30);
                w_zone_3 = Convert.ToBoolean(message[43] - 0x30);
                w_zone_4 = Convert.ToBoolean(message[44] - 0x30);
                w_zone_5 = Convert.ToBoolean(message[45] - 0x30);
                w_zone_6 = Convert.ToBoolean(message[46] - 0x30);
                w_zone_7 = Convert.ToBoolean(message[47] - 0x30);
                w_zone_8 = Convert.ToBoolean(message[48] - 0x30);
                w_zone_9 = Convert.ToBoolean(message[49] - 0x30);
                w_zone_10 = Convert.ToBoolean(message[50] - 0x30);
                w_zone_11 = Convert.ToBoolean(message[51] - 0x30);
                w_zone_12 = Convert.ToBoolean(message[52] - 0x30);

                turn_alarm_on = Convert.ToBoolean(message[53] - 0x30);
                turn_alarm_off = Convert.ToBoolean(message[54] - 0x30);
                set_system = Convert.ToBoolean(message[55] - 0x30);
                auto_answer = Convert.ToBoolean(message[56] - 0x30);
                on_off_guard = Convert.ToBoolean(message[57] - 0x30);

                exit_1 = Convert.ToBoolean(message[58] - 0x30);
                exit_2 = Convert.ToBoolean(message[59] - 0x30);
                exit_3 = Convert.ToBoolean(message[60] - 0x30);
                exit_4 = Convert.ToBoolean(message[61] - 0x30);
               
                // A character other than 0, 1 or 2 leaves the value from the field initializer,
                // "Игнорировать".
                if (message[62].ToString() == "0")
                    action_reject = "Игнорировать";
                if (message[62].ToString() == "1")
                    action_reject = "Стоп этот номер";
                if (message[62].ToString() == "2")
                    action_reject = "Стоп все";

                if (message[63].ToString() == "0")
                    action_answer = "Игнорировать";
                if (message[63].ToString() == "1")
                    action_answer = "Стоп этот номер";
                if (message[63].ToString() == "2")
                    action_answer = "Стоп все";

                low_sig = Convert.ToBoolean(message[64] - 0x30);
                no_sig = Convert.ToBoolean(message[65] - 0x30);
                temp = Convert.ToBoolean(message[66] - 0x30);
                // Three-digit group mask at 67..69; byte.Parse throws above 255.
                groups_no = Byte.Parse(message.Substring(67, 3));
                power = Convert.ToBoolean(message[70] - 0x30);
                alarm_button = Convert.ToBoolean(message[71] - 0x30);
                s_tamper = Convert.ToBoolean(message[72] - 0x30);
                s_battery = Convert.ToBoolean(message[73] - 0x30);
                s_test = Convert.ToBoolean(message[74] - 0x30);
                s_jamming = Convert.ToBoolean(message[75] - 0x30);
                Name = "";
                NameLength = byte.Parse(message.Substring(76, 2));

                // The name block runs from 78 to 107, so an owner reply must be at least 108
                // characters.
                Name = TextProcessing.DecodeSMSText(message.Substring(78, NAME_MAX_LEN * 2), NameLength);
            }
            public static string Request(int Id)
            {
                // Example: Request(10) gives "GET010".
                string result = "GET0" + Id.ToString("00");
                return result;
            }
            public static string Filter = "owner";
        }
        /// <summary>
        /// Live state of one radio device from "rstate". The request id has 3 digits.
        /// </summary>
        [Serializable]
        public class RadioZoneState
        {
            public bool Active;
            public byte Id;
            public byte ZoneId;
            public byte Battery;
            public byte Signal;
            public byte PosInZone;
            public UInt32 code_crc16;
            byte name_len;
            byte sms_len;
            /// <summary>
            /// Private; only the State property exposes it, as text.
            /// </summary>
            byte CurrentStateByte;
            public static string Request(byte id)
            {
                // Three-digit id: Request(1) gives "GETM001".
                string result = "GETM" + id.ToString("000");
                return result;
            }
            public string Name
            { 
                get { return _name; }
                set 
                {
                    if (value.Length > NAME_MAX_LEN)
                    {
                        _name = value.Substring(0, NAME_MAX_LEN);
                    }
                    else
                    {
                        _name = value;
                    }
                    name_len = (byte)_name.Length;
                }
            }
            public string sms_text
            {
                get { return _sms_text; }
                set
                {
                    if (value.Length > NAME_MAX_LEN)
                    {
                        _sms_text = value.Substring(0, NAME_MAX_LEN);
                    }
                    else
                    {
                        _sms_text = value;
                    }
                    sms_len = (byte)_sms_text.Length;
                }
            }
            string _name = "sensname";
            string _sms_text = "rzonename";
            /// <summary>
            /// State codes: 1 means closed (bistable), 2 means open (bistable), 3 means a pulse
            /// open. Anything else, including the 0xff placeholder, is undefined.
            /// </summary>
            public string State
            {
                get
                {
                    if (CurrentStateByte == 0x02)
                        return "Открыт бистаб.";
                    else
                    if (CurrentStateByte == 0x01)
                        return "Закрыт бистаб.";
                    else
                    if (CurrentStateByte == 0x03)
                        return "Открыт импульс";


                    return "Неопределен";
                }
            }

            /// <summary>
            /// Placeholder record: state 0xff and zone 255, so State reads as undefined.
            /// </summary>
            public RadioZoneState(byte id)
            {
                Id = id;
                Name = "No name";
                CurrentStateByte = 0xff;
                ZoneId = 255;
            }
            /// <summary>
            /// Two encoded texts of NAME_MAX_LEN * 2 characters each sit at 27 and 59, and the 8
            /// hex digits of code follow at 89.
            /// </summary>
            public RadioZoneState(string message)
            {
                // The first read position, 6, equals the length of the "rstate" Filter string.
                Id = byte.Parse(message.Substring(6, 3));
                Active = Convert.ToBoolean(message[9] - 0x30);
                CurrentStateByte = byte.Parse(message.Substring(10, 3));
                ZoneId = byte.Parse(message.Substring(13, 3));
                Battery = byte.Parse(message.Substring(16, 3));
                Signal = byte.Parse(message.Substring(19, 3));
                PosInZone = byte.Parse(message.Substring(22, 3));

                Name = "";
                name_len = byte.Parse(message.Substring(25, 2));
                // Decoded through the Name setter, so the text is cut to NAME_MAX_LEN and name_len
                // becomes the decoded length; sms_text below follows the same steps.
                Name = TextProcessing.DecodeSMSText(message.Substring(27, NAME_MAX_LEN * 2), name_len);

                sms_text = "";
                sms_len = byte.Parse(message.Substring(57, 2));
                sms_text = TextProcessing.DecodeSMSText(message.Substring(59, NAME_MAX_LEN * 2), sms_len);

                // The code sits at 89..96, so the reply must be at least 97 characters.
                code_crc16 = Convert.ToUInt32(message.Substring(89, 8), 16);

            }
            public static string Filter = "rstate";

        }
        /// <summary>
        /// Live state of one key fob from "bstate": the fob name at 26, then the owner name at 58.
        /// </summary>
        [Serializable]
        public class BrelokState
        {

            public bool Active;
            public byte Id;
            public byte OwnerId;
            public byte Battery;
            public byte Signal;
            public UInt32 code_crc16;
            byte NameLength;
            byte OwnerNameLength;
            public static string Request(byte id)
            {
                // Three-digit id: Request(2) gives "GETB002".
                string result = "GETB" + id.ToString("000");
                return result;
            }
            public string Name
            {
                get { return _name; }
                set
                {
                    if (value.Length > NAME_MAX_LEN)
                    {
                        _name = value.Substring(0, NAME_MAX_LEN);
                    }
                    else
                    {
                        _name = value;
                    }
                    NameLength = (byte)_name.Length;
                }
            }
            public string OwnerName
            {
                get { return _ownerName; }
                set
                {
                    if (value.Length > NAME_MAX_LEN)
                    {
                        _ownerName = value.Substring(0, NAME_MAX_LEN);
                    }
                    else
                    {
                        _ownerName = value;
                    }
                    OwnerNameLength = (byte)_ownerName.Length;
                }
            }

            string _name = "brelname";
            string _ownerName = "ownname";

            /// <summary>
            /// Only Id and Name are set; OwnerName keeps its field default and the numbers stay 0.
            /// </summary>
            public BrelokState(byte id)
            {
                Id = id;
                Name = "No name";
            }
            public BrelokState(string message)
            {
                
                // The first read position, 6, equals the length of the "bstate" Filter string.
                Id = byte.Parse(message.Substring(6, 3));
                Active = Convert.ToBoolean(message[9] - 0x30);
                Battery = byte.Parse(message.Substring(10, 3));
                Signal = byte.Parse(message.Substring(13, 3));
                code_crc16 = Convert.ToUInt32(message.Substring(16, 8), 16);

                Name = "";
                NameLength = byte.Parse(message.Substring(24, 2));
                Name = TextProcessing.DecodeSMSText(message.Substring(26, NAME_MAX_LEN * 2), NameLength);

                // The wire length is stored first and then replaced by the setter with the decoded
                // text's length; the block runs to 87, so the reply needs at least 88 characters.
                OwnerNameLength = byte.Parse(message.Substring(56, 2));
                OwnerName = TextProcessing.DecodeSMSText(message.Substring(58, NAME_MAX_LEN * 2), OwnerNameLength);
            }
            public static string Filter = "bstate";
        }
        /// <summary>
        /// Live state of one radio keyboard from "kstate".
        /// </summary>
        [Serializable]
        public class RadioKeyboardState
        {
            public bool Active;
            public byte Id;
            public byte Battery;
            public byte Signal;
            public UInt32 code_crc16;
            byte NameLength;
            public static string Request(byte id)
            {
                // Three-digit id: Request(1) gives "GETK001".
                string result = "GETK" + id.ToString("000");
                return result;
            }
            public string Name
            {
                get { return _name; }
                set
                {
                    if (value.Length > NAME_MAX_LEN)
                    {
                        _name = value.Substring(0, NAME_MAX_LEN);
                    }
                    else
                    {
                        _name = value;
                    }
                    NameLength = (byte)_name.Length;
                }
            }
            string _name = "keybname";

            public RadioKeyboardState(byte id)
            {
                Id = id;
                Name = "No name";
            }
            public RadioKeyboardState(string message)
            {

                // Same layout as BrelokState up to the name at 26..55, with no owner name after
                // it, so the reply needs at least 56 characters.
                Id = byte.Parse(message.Substring(6, 3));
                Active = Convert.ToBoolean(message[9] - 0x30);
                Battery = byte.Parse(message.Substring(10, 3));
                Signal = byte.Parse(message.Substring(13, 3));
                code_crc16 = Convert.ToUInt32(message.Substring(16, 8), 16);

                Name = "";
                NameLength = byte.Parse(message.Substring(24, 2));
                Name = TextProcessing.DecodeSMSText(message.Substring(26, NAME_MAX_LEN * 2), NameLength);

            }
            public static string Filter = "kstate";

        }
        /// <summary>
        /// Live state of one wired zone from "wstate". State code 0 means closed and 1 means open.
        /// The 0xff placeholder and other values read as "Unknown".
        /// </summary>
        [Serializable]
        public class WiredZoneState
        {
           
            public byte Id;
            byte sms_len;
            /// <summary>
            /// Private; read only through State, which names 0 and 1 and reports anything else as
            /// "Unknown".
            /// </summary>
            byte CurrentStateByte;
            public bool on_guard = false;
            public static string Request(byte id)
            {
                // Three-digit id: Request(1) gives "GETL001".
                string result = "GETL" + id.ToString("000");
                return result;
            }
            public string sms_text
            {
                get { return _sms_text; }
                set
                {
                    if (value.Length > NAME_MAX_LEN)
                    {
                        _sms_text = value.Substring(0, NAME_MAX_LEN);
                    }
                    else
                    {
                        _sms_text = value;
                    }
                    sms_len = (byte)_sms_text.Length;
                }
            }
            string _sms_text = "wzonestate";
            public string State
            {
                get
                {
                    if (CurrentStateByte == 0x00)
                        return "Замкнут";
                    else
                    if (CurrentStateByte == 0x01)
                        return "Разомкнут";

                    return "Unknown";
                }
            }

            /// <summary>
            /// Placeholder with state 0xff, so State reads "Unknown" until a reply is parsed.
            /// </summary>
            public WiredZoneState(byte id)
            {
                Id = id;
                sms_text = "No name";
                CurrentStateByte = 0xff;
            }
            public WiredZoneState(string message)
            {
                Id = byte.Parse(message.Substring(6, 3));
                // The flag at 9 is the guard state, where RadioZoneState has Active.
                on_guard = Convert.ToBoolean(message[9] - 0x30);
                CurrentStateByte = byte.Parse(message.Substring(10, 3));

                sms_text = "";
                sms_len = byte.Parse(message.Substring(13, 2));
                // The text block runs from 15 to 44, so the reply must be at least 45 characters.
                sms_text = TextProcessing.DecodeSMSText(message.Substring(15, NAME_MAX_LEN * 2), sms_len);

            }
            public static string Filter = "wstate";

        }
        /// <summary>
        /// Wired zone settings: "SET1" to write, "zone" reply to read. The id is a single digit,
        /// one-based on the wire.
        /// </summary>
        [Serializable]
        public class WiredZone
        {
            public int Id;
            /// <summary>
            /// prev_value and curr_filter_value are set only by the constructor and appear in
            /// neither the command nor the reply.
            /// </summary>
            public byte prev_value;
            public bool on_guard;
            public bool call;
            public bool sms;
            public bool on_guard_monitor;
            public bool off_guard_monitor;
            public bool should_be_closed;
            public int filter_time;
            private int curr_filter_value;
            public bool ignore_time_is_on;
            public bool on_guard_delay_is_on;
            public bool alarm_delay_is_on;
            public bool alarm_on_change;
            public bool on_off_guard;
            /// <summary>
            /// "" becomes "Замыкание". Setting "Пост-снят" or "Изменение" also switches on
            /// alarm_on_change, and "Пост-снят" switches on on_off_guard. A later different value
            /// does not switch them off.
            /// </summary>
            public string ok_value
            {
                get { return OK_VALUE; }
                set
                {
                    if (value == "")
                    {
                        OK_VALUE = "Замыкание";
                    }
                    else
                    {
                        OK_VALUE = value;
                    }
                    if (OK_VALUE == "Пост-снят")
                    {
                        alarm_on_change = true;
                        on_off_guard = true;
                    }
                    if (OK_VALUE == "Изменение")
                    {
                        alarm_on_change = true;
                    }
                }
            }
            byte sms_len;
            /// <summary>
            /// Set by the parser from index 19 ("Закрыт" or "Открыт") and not written by ToString.
            /// </summary>
            public string curr_state;
            public byte groups_no;
            /// <summary>
            /// Unit names map to wire digits: "msec*10" is 0, "сек" is 1, "мин" is 2.
            /// </summary>
            public string filter_units
            {
                get { return _filter_units; }
                set
                {
                    if (value == "")
                    {
                        _filter_units = "msec*10";
                    }
                    else
                    {
                        _filter_units = value;
                    }
                }
            }
            public byte voice_msg;
            public string sms_text
            {
                get { return _sms_text; }
                set
                {
                    if (value.Length > NAME_MAX_LEN)
                    {
                        _sms_text = value.Substring(0, NAME_MAX_LEN);
                    }
                    else
                    {
                        _sms_text = value;
                    }
                    sms_len = (byte)_sms_text.Length;
                }
            }
            string OK_VALUE = "Замыкание";
            string _filter_units = "msec*10";
            string _sms_text = "";

            public WiredZone(int id)
            {
                Id = id;
                // Assigned through the setter; "Замыкание" turns on neither alarm_on_change nor
                // on_off_guard.
                ok_value = "Замыкание";
                prev_value = 0x00;
                on_guard = false;
                sms = true;
                call = true;
                off_guard_monitor = false;
                on_guard_monitor = true;
                should_be_closed = true;
                // filter_time 30 with unit code 0 goes out as "0300" in the command.
                filter_time = 30;
                filter_units = "msec*10";
                curr_filter_value = 0;
                ignore_time_is_on = true;
                on_guard_delay_is_on = false;
                alarm_delay_is_on = false;
                alarm_on_change = false;
                on_off_guard = false;
                // sms_text "Вход 1" for id 0, under NAME_MAX_LEN.
                sms_text = "Вход " + (id + 1).ToString();
                sms_len = 0;
                curr_state = "Закрыт";
                groups_no = 0;
                // Bit 0x80 plus id: zone 0 uses voice message 1.
                voice_msg = (byte)(128 + id);
            }
            public override string ToString()
            {
                // One-based single digit: id 0 gives "SET11". From index 4 to 18 the command lines
                // up with the reply, which then adds a state digit at 19 that is never sent. An id
                // of 9 or more writes two digits and shifts every later field.
                string result = "SET1" + (Id + 1).ToString("0");
                result += (on_guard) ? "1" : "0";
                string helpStr = "";
                helpStr = ok_value;
                if (helpStr == "")
                {
                    result += "1";
                }
                else
                {
                    // A value outside the four known names writes no digit, and every later field
                    // moves one position left.
                    if (helpStr == "Замыкание")
                        result += "1";
                    if (helpStr == "Размыкание")
                        result += "0";
                    if (helpStr == "Изменение")
                        result += "2";
                    if (helpStr == "Пост-снят")
                        result += "3";
                }
                result += (call) ? "1" : "0";
                result += (sms) ? "1" : "0";
                result += (on_guard_monitor) ? "1" : "0";
                result += (off_guard_monitor) ? "1" : "0";
                result += (should_be_closed) ? "1" : "0";
                // filter_time is an int; the "000" format gives more than three digits for values
                // above 999.
                result += filter_time.ToString("000");
                helpStr = filter_units;
                if (helpStr == "" || helpStr == "msec*10")
                {
                    result += "0";
                }
                else
                {
                    // Likewise, an unknown unit writes no digit.
                    if (helpStr == "сек")
                        result += "1";
                    if (helpStr == "мин")
                        result += "2";
                }
                // The reply has these three flags at 16..18 and then the state digit, so groups
                // are at 20 there but directly follow the ignore flag here.
                result += (on_guard_delay_is_on) ? "1" : "0";
                result += (alarm_delay_is_on) ? "1" : "0";
                result += (ignore_time_is_on) ? "1" : "0";
                result += groups_no.ToString("000");
                result += voice_msg.ToString("000");
                TextProcessing.EncodedText encoded = TextProcessing.EncodeSMSText(sms_text, NAME_MAX_LEN, true);
                result += encoded.Length.ToString("00");
                result += encoded.ConvertedText;
                return result;
            }
            public WiredZone(string message)
            {
                // The id is taken from the single character at index 4, as sent.
                Id = Int32.Parse(message[4].ToString());
                on_guard = Convert.ToBoolean(message[5] - 0x30);
                // For codes 2 and 3 the setter also turns on alarm_on_change, and for 3
                // on_off_guard; an object built from a reply starts with both false, so they
                // reflect only this message.
                if (message[6].ToString() == "1")
                    ok_value = "Замыкание";
                if (message[6].ToString() == "0")
                    ok_value = "Размыкание";
                if (message[6].ToString() == "2")
                    ok_value = "Изменение";
                if (message[6].ToString() == "3")
                    ok_value = "Пост-снят";
                call = Convert.ToBoolean(message[7] - 0x30);
                sms = Convert.ToBoolean(message[8] - 0x30);
                on_guard_monitor = Convert.ToBoolean(message[9] - 0x30);
                off_guard_monitor = Convert.ToBoolean(message[10] - 0x30);
                should_be_closed = Convert.ToBoolean(message[11] - 0x30);
                // Three digits parsed as an int, 0..999.
                filter_time = Int32.Parse(message.Substring(12, 3));
                // A unit character other than 0, 1 or 2 keeps the field default "msec*10".
                if (message[15].ToString() == "0")
                    filter_units = "msec*10";
                if (message[15].ToString() == "1")
                    filter_units = "сек";
                if (message[15].ToString() == "2")
                    filter_units = "мин";
                on_guard_delay_is_on = Convert.ToBoolean(message[16] - 0x30);
                alarm_delay_is_on = Convert.ToBoolean(message[17] - 0x30);
                ignore_time_is_on = Convert.ToBoolean(message[18] - 0x30);
                if (message[19].ToString() == "0")
                    curr_state = "Закрыт";
                if (message[19].ToString() == "1")
                    curr_state = "Открыт";
                groups_no = byte.Parse(message.Substring(20, 3));
                voice_msg = byte.Parse(message.Substring(23, 3));
                sms_text = "";
                sms_len = byte.Parse(message.Substring(26, 2));
                // The text block runs from 28 to 57, so the reply must be at least 58 characters.
                sms_text = TextProcessing.DecodeSMSText(message.Substring(28, NAME_MAX_LEN * 2), sms_len);
               
            }
            public static string Request(int Id)
            {
                // One digit: Request(1) gives "GET11".
                string result = "GET1" + Id.ToString("0");
                return result;
            }
            public static string Filter = "zone";
        }
        /// <summary>
        /// Radio zone settings: "SETw" with a 2-digit one-based id, "w_zone" reply to read.
        /// </summary>
        [Serializable]
        public class RadioZone
        {
            public int Id;
            byte sms_len;
            public bool on_guard;
            public bool call;
            public bool sms;
            public bool off_guard_monitor;
            public bool on_guard_monitor;
            public bool alarm_delay_is_on;
            public bool on_guard_delay_is_on;
            public bool ignore_time_is_on;
            public byte groups_no;
            public byte voice_msg;
            public bool should_be_closed;
            public string sms_text
            {
                get { return _sms_text; }
                set
                {
                    if (value.Length > NAME_MAX_LEN)
                    {
                        _sms_text = value.Substring(0, NAME_MAX_LEN);
                    }
                    else
                    {
                        _sms_text = value;
                    }
                    sms_len = (byte)_sms_text.Length;
                }
            }
            string _sms_text = "";

            public RadioZone(int id)
            {
                Id = id;
                on_guard = false;
                sms = true;
                call = true;
                off_guard_monitor = false;
                on_guard_monitor = true;
                ignore_time_is_on = true;
                on_guard_delay_is_on = false;
                alarm_delay_is_on = false;
                // "Радиошлейф 1" for id 0, twelve characters, under NAME_MAX_LEN.
                sms_text = "Радиошлейф " + (id + 1).ToString();
                sms_len = 0;
                groups_no = 0;
                // Voice messages continue after the wired ones. Example: zone 0 gives 132, which
                // is message 5.
                voice_msg = (byte)(128 + id + 1 + 3);

            }
            public override string ToString()
            {
                // Example: id 0 gives "SETw01"; the flags follow from index 6, while the reply has
                // the text there instead.
                string result = "SETw" + (Id + 1).ToString("00");
                result += (on_guard) ? "1" : "0";
                result += (call) ? "1" : "0";
                result += (sms) ? "1" : "0";
                result += (on_guard_monitor) ? "1" : "0";
                result += (off_guard_monitor) ? "1" : "0";
                result += (alarm_delay_is_on) ? "1" : "0";
                result += (on_guard_delay_is_on) ? "1" : "0";
                result += (ignore_time_is_on) ? "1" : "0";
                result += groups_no.ToString("000");
                result += voice_msg.ToString("000");
                // should_be_closed is sent last. The constructor does not set it, so it stays
                // false.
                result += (should_be_closed) ? "1" : "0";
                TextProcessing.EncodedText encoded = TextProcessing.EncodeSMSText(sms_text, NAME_MAX_LEN, true);
                result += encoded.Length.ToString("00");
                result += encoded.ConvertedText;
                return result;
            }
            public RadioZone(string message)
            {
                // The reply puts the text first (length at 8, text at 10) and the flags from 40
                // on, unlike the outgoing order.
                Id = Int32.Parse(message.Substring(6, 2));
                // Clearing through the setter before decoding resets sms_len, which is then
                // overwritten with the wire length that DecodeSMSText needs.
                sms_text = "";
                sms_len = byte.Parse(message.Substring(8, 2));
                sms_text = TextProcessing.DecodeSMSText(message.Substring(10, NAME_MAX_LEN * 2), sms_len);
                
                // Flags at 40..47 follow the 30-character text block at 10..39.
                on_guard = Convert.ToBoolean(message[40] - 0x30);
                call = Convert.ToBoolean(message[41] - 0x30);
                sms = Convert.ToBoolean(message[42] - 0x30);
                off_guard_monitor = Convert.ToBoolean(message[43] - 0x30);
                on_guard_monitor = Convert.ToBoolean(message[44] - 0x30);
                alarm_delay_is_on = Convert.ToBoolean(message[45] - 0x30);
                on_guard_delay_is_on = Convert.ToBoolean(message[46] - 0x30);
                ignore_time_is_on = Convert.ToBoolean(message[47] - 0x30);
                groups_no = byte.Parse(message.Substring(48, 3));
                voice_msg = byte.Parse(message.Substring(51, 3));
                // The last field is at 54, so the reply must be at least 55 characters.
                should_be_closed = Convert.ToBoolean(message[54] - 0x30);
                
            }
            public static string Request(int Id)
            {
                // Two digits: Request(1) gives "GETw01".
                string result = "GETw" + Id.ToString("00");
                return result;
            }
            public static string Filter = "w_zone";
        }
        /// <summary>
        /// Service zones: fixed ids 0..3 with their own default texts. Any other id throws. The id
        /// is sent zero-based.
        /// </summary>
        [Serializable]
        public class ServiceZone
        {
            public int Id;
            byte sms_len;
            public bool on_guard;
            public bool call;
            public bool sms;
            public bool off_guard_monitor;
            public bool on_guard_monitor;
            public byte groups_no;
            public byte voice_msg;
            public string sms_text
            {
                get { return _sms_text; }
                set
                {
                    if (value.Length > NAME_MAX_LEN)
                    {
                        _sms_text = value.Substring(0, NAME_MAX_LEN);
                    }
                    else
                    {
                        _sms_text = value;
                    }
                    sms_len = (byte)_sms_text.Length;
                }
            }
            string _sms_text = "";

            public ServiceZone(int id)
            {
                Id = id;
                // The on-guard monitor is on for every service zone; the branches below set the
                // rest.
                on_guard_monitor = true;
                if (id == 0)
                {
                    on_guard = true;
                    call = true;
                    sms = true;
                    off_guard_monitor = true;
                    // Group mask 1 means group 0 only.
                    groups_no = 1;
                    sms_text = "датчик вскрыт";
                    // 155 has the 0x80 flag and is voice message 28; ids 1, 2 and 3 use 156, 157
                    // and 158, messages 29, 30 and 31.
                    voice_msg = 155;
                }
                else
                    if (id == 1)
                    {
                        on_guard = true;
                        call = false;
                        sms = true;
                        off_guard_monitor = true;
                        groups_no = 1;
                        sms_text = "бат. разряжена";
                        voice_msg = 156;
                    }
                    else
                        if (id == 2)
                        {
                            on_guard = true;
                            call = true;
                            sms = true;
                            off_guard_monitor = true;
                            groups_no = 1;
                            sms_text = "пропал датчик";
                            voice_msg = 157;
                        }
                        else
                            if (id == 3)
                            {
                                on_guard = true;
                                call = false;
                                sms = true;
                                off_guard_monitor = true;
                                groups_no = 1;
                                sms_text = "радио помеха";
                                voice_msg = 158;
                            }
                            else
                                throw new Exception("Unknown service zone id=" + id.ToString());

            }
            public override string ToString()
            {
                // Example: id 0 gives "SETz0".
                string result = "SETz" + Id.ToString("0");
                result += (on_guard) ? "1" : "0";
                result += (call) ? "1" : "0";
                result += (sms) ? "1" : "0";
                result += (on_guard_monitor) ? "1" : "0";
                result += (off_guard_monitor) ? "1" : "0";
                result += groups_no.ToString("000");
                result += voice_msg.ToString("000");
                TextProcessing.EncodedText encoded = TextProcessing.EncodeSMSText(sms_text, NAME_MAX_LEN, true);
                result += encoded.Length.ToString("00");
                result += encoded.ConvertedText;
                return result;
            }
            public ServiceZone(string message)
            {
                // The first read position, 6, equals the length of the "s_zone" Filter string.
                Id = Int32.Parse(message.Substring(6, 1));
                sms_text = "";
                sms_len = byte.Parse(message.Substring(7, 2));
                sms_text = TextProcessing.DecodeSMSText(message.Substring(9, NAME_MAX_LEN * 2), sms_len);

                // The reply has off-guard then on-guard monitor at 42 and 43, while ToString
                // writes on-guard monitor first; the voice number ends at 49, so the reply needs
                // 50 characters.
                on_guard = Convert.ToBoolean(message[39] - 0x30);
                call = Convert.ToBoolean(message[40] - 0x30);
                sms = Convert.ToBoolean(message[41] - 0x30);
                off_guard_monitor = Convert.ToBoolean(message[42] - 0x30);
                on_guard_monitor = Convert.ToBoolean(message[43] - 0x30);
                groups_no = byte.Parse(message.Substring(44, 3));
                voice_msg = byte.Parse(message.Substring(47, 3));

            }
            public static string Request(int Id)
            {
                // One digit: Request(0) gives "GETz0".
                string result = "GETz" + Id.ToString("0");
                return result;
            }
            public static string Filter = "s_zone";
        }
        /// <summary>
        /// Analog input zone: "SET2" to write and "ADC" to read. Thresholds are volts, stored on
        /// the wire as raw bytes.
        /// </summary>
        [Serializable]
        public class ADCZone
        {
            public int Id;
            public bool on_guard;
            public bool sms;
            public bool call;
            public bool off_guard_monitor;
            public bool on_guard_monitor;
            public bool should_be_closed;
            /// <summary>
            /// A byte written with three digits, 0..255.
            /// </summary>
            public byte filter_time;
            public bool ignore_time_is_on;
            public bool on_guard_delay_is_on;
            public bool alarm_delay_is_on;
            public string filter_units
            {
                get { return FILTER_UNITS; }
                set
                {
                    if (value == "")
                    {
                        FILTER_UNITS = "msec*10";
                    }
                    else
                    {
                        FILTER_UNITS = value;
                    }
                }
            }
            string FILTER_UNITS = "msec*10";
            /// <summary>
            /// Volts per raw step. Example: a byte of 150 is about 9.97 V.
            /// </summary>
            static double VoltageKoefficient = 0.06645751633986928;
            byte sms_len;
            public byte groups_no;
            public byte voice_msg;

            /// <summary>
            /// Display label set only by the parser for ids 0 and 1; for other ids it stays null.
            /// </summary>
            public string adc_number;
            /// <summary>
            /// Clamped to 0..16 V. 16 V is about 240.8 raw, so the encoded field stays within 3
            /// digits.
            /// </summary>
            public float treshold
            {
                get { return TRESHOLD; }
                set
                {
                    if (value > 16f)
                    {
                        TRESHOLD = 16f;
                    }
                    else
                    {
                        if (value < 0)
                        {
                            TRESHOLD = 0f;
                        }
                        else
                        {
                            TRESHOLD = value;
                        }
                    }
                }
            }
            float TRESHOLD = 0;

            public string sms_text
            {
                get { return _sms_text; }
                set
                {
                    if (value.Length > NAME_MAX_LEN)
                    {
                        _sms_text = value.Substring(0, NAME_MAX_LEN);
                    }
                    else
                    {
                        _sms_text = value;
                    }
                    sms_len = (byte)_sms_text.Length;
                }
            }
            string _sms_text = "";
            public float curr_voltage;
            public ADCZone(int id)
            {
                Id = id;
                on_guard = false;
                sms = true;
                call = true;
                off_guard_monitor = true;
                on_guard_monitor = true;
                should_be_closed = false;
                // One second: filter_time 1 with unit code 1 goes out as "0011".
                filter_time = 1;
                filter_units = "сек";
                ignore_time_is_on = false;
                on_guard_delay_is_on = false;
                alarm_delay_is_on = false;
                switch (id)
                {
                    case (0):
                        // 7.97 V encodes as 120 and 11.03 V as about 166; the default 11.11 V
                        // gives about 167.
                        treshold = 7.97f;
                        sms_text = "низкое напр.";
                        break;
                    case (1):
                        treshold = 11.03f;
                        sms_text = "высокое напр.";
                        break;
                    default:
                        treshold = 11.11f;
                        sms_text = "UnknownADCZone";
                        break;
                }
                sms_len = 0;
                groups_no = 0;
                // 145 has the 0x80 flag and is voice message 18; id 1 uses 144, message 17.
                voice_msg = 145;
                if (id == 1)
                {
                    voice_msg = 144;
                }
                curr_voltage = 0;
            }
            public override string ToString()
            {
                // Example: id 0 gives "SET21". The reply has the same order from the guard flag to
                // the threshold, one position earlier, and then a current voltage that the command
                // does not carry.
                string result = "SET2" + (Id + 1).ToString("0");
                string helpStr = "";
                result += (on_guard) ? "1" : "0";
                result += (call) ? "1" : "0";
                result += (sms) ? "1" : "0";
                result += (on_guard_monitor) ? "1" : "0";
                result += (off_guard_monitor) ? "1" : "0";
                result += (should_be_closed) ? "1" : "0";
                result += filter_time.ToString("000");
                helpStr = filter_units;
                if (helpStr == "" || helpStr == "msec*10")
                {
                    result += "0";
                }
                else
                {
                    // An unknown unit name writes no digit and shifts the later fields.
                    if (helpStr == "мин")
                        result += "2";
                    if (helpStr == "сек")
                        result += "1";
                }
                result += (on_guard_delay_is_on) ? "1" : "0";
                result += (alarm_delay_is_on) ? "1" : "0";
                result += (ignore_time_is_on) ? "1" : "0";
                // Volts back to raw steps. Example: 7.97 / 0.0664575 is about 119.9, and the "000"
                // format rounds it to "120".
                float tr = (float)(treshold / VoltageKoefficient);
                result += tr.ToString("000");
                result += groups_no.ToString("000");
                result += voice_msg.ToString("000");

                TextProcessing.EncodedText encoded = TextProcessing.EncodeSMSText(sms_text, NAME_MAX_LEN, true);
                result += encoded.Length.ToString("00");
                result += encoded.ConvertedText;
                return result;
            }
            public static float ByteToVoltage(byte value)
            {
                // Example: 100 gives about 6.65 V; the largest byte, 255, gives about 16.95 V.
                return (float)(value * VoltageKoefficient);
            }
            public ADCZone(string message)
            {
                // The id is the character at index 3, and 0 and 1 map to the labels "1.1" and
                // "1.2".
                Id = Int32.Parse(message.Substring(3, 1));
                // Ids other than 0 and 1 leave adc_number null.
                if (Id == 0)
                    adc_number = "1.1";
                if (Id == 1)
                    adc_number = "1.2";
                on_guard = Convert.ToBoolean(message[4] - 0x30);
                call = Convert.ToBoolean(message[5] - 0x30);
                sms = Convert.ToBoolean(message[6] - 0x30);
                on_guard_monitor = Convert.ToBoolean(message[7] - 0x30);
                off_guard_monitor = Convert.ToBoolean(message[8] - 0x30);
                should_be_closed = Convert.ToBoolean(message[9] - 0x30);
                filter_time = byte.Parse(message.Substring(10, 3));
                // A unit character other than 0, 1 or 2 keeps the field default "msec*10".
                if (message[13].ToString() == "1")
                    filter_units = "сек";
                if (message[13].ToString() == "2")
                    filter_units = "мин";
                if (message[13].ToString() == "0")
                    filter_units = "msec*10";
                on_guard_delay_is_on = Convert.ToBoolean(message[14] - 0x30);
                alarm_delay_is_on = Convert.ToBoolean(message[15] - 0x30);
                ignore_time_is_on = Convert.ToBoolean(message[16] - 0x30);
                // Raw values from 241 to 255 convert to more than 16 V and are clamped to 16 by
                // the treshold setter.
                treshold = ADCZone.ByteToVoltage(byte.Parse(message.Substring(17, 3)));
                curr_voltage = ADCZone.ByteToVoltage(byte.Parse(message.Substring(20, 3)));
                groups_no = byte.Parse(message.Substring(23, 3));
                voice_msg = byte.Parse(message.Substring(26, 3));
                // The sms_text setter replaces this wire length with the decoded text's length;
                // the block ends at 60, so the reply needs 61 characters.
                sms_len = byte.Parse(message.Substring(29, 2));
                sms_text = TextProcessing.DecodeSMSText(message.Substring(31, NAME_MAX_LEN * 2), sms_len);

            }
            public static string Request(int Id)
            {
                // One digit: Request(1) gives "GET21".
                string result = "GET2" + Id.ToString("0");
                return result;
            }
            /// <summary>
            /// Empty text falls back to a numbered default only for ids 0 and 1. For other ids the
            /// text is unchanged.
            /// </summary>
            public void SetADCText(string newText, int id)
            {
                if (newText == "")
                {
                    if (id == 0)
                        sms_text = "текст 1";
                    if (id == 1)
                        sms_text = "текст 2";
                }
                else
                {
                    sms_text = newText;
                }
            }
            public static string Filter = "ADC";
        }
        /// <summary>
        /// GSM signal threshold zone: "SETs" to write, "sigs" to read.
        /// </summary>
        [Serializable]
        public class SignalZone
        {
            public int Id;
            public bool on_guard;
            public bool call;
            public bool sms;
            public bool on_guard_monitor;
            public bool off_guard_monitor;
            public bool should_be_closed;
            public byte filter_time;
            public bool ignore_time_is_on;
            public byte groups_no;
            public byte voice_msg;
            /// <summary>
            /// Stored as the positive magnitude 113 - 2r from the reply, without the clamp that
            /// treshold applies.
            /// </summary>
            public byte curr_signal;
            byte sms_len;
            /// <summary>
            /// The initializer 0 lies below the setter's range, but both constructors assign
            /// through treshold, so a finished object always holds 50..113.
            /// </summary>
            byte TRESHOLD = 0;
            public string filter_units
            {
                get { return _filter_units; }
                set
                {
                    if (value == "")
                    {
                        _filter_units = "сек";
                    }
                    else
                    {
                        _filter_units = value;
                    }
                }
            }
            string _filter_units = "сек";
            /// <summary>
            /// Clamped to 50..113, the magnitude range of the -(113 - 2r) scale.
            /// </summary>
            public byte treshold
            {
                get { return TRESHOLD; }
                set
                {
                    if (value < 50)
                    {
                        TRESHOLD = 50;
                    }
                    else
                    {
                        if (value > 113)
                        {
                            TRESHOLD = 113;
                        }
                        else
                        {
                            TRESHOLD = value;
                        }
                    }

                }
            }
            public string sms_text
            {
                get { return _sms_text; }
                set
                {
                    if (value.Length > NAME_MAX_LEN)
                    {
                        _sms_text = value.Substring(0, NAME_MAX_LEN);
                    }
                    else
                    {
                        _sms_text = value;
                    }
                    sms_len = (byte)_sms_text.Length;
                }
            }
            string _sms_text = "";
            public SignalZone(int id)
            {
                Id = id;
                on_guard = true;
                if (id == 0)
                {
                    // Zone 0 gets 95 and zone 1 gets 101; any other id gets 113 and keeps an empty
                    // text.
                    treshold = 95;
                    sms_text = "слабый сигнал";
                }
                else
                {
                    if (id == 1)
                    {
                        treshold = 101;
                        sms_text = "пропадал сигнал";
                    }
                    else
                    {
                        treshold = 113;
                    }
                }
                call = false;
                sms = true;
                on_guard_monitor = true;
                off_guard_monitor = false;
                should_be_closed = false;
                filter_time = 15;
                filter_units = "сек";
                ignore_time_is_on = false;
                groups_no = 0;
                // Voice messages start at 152 (message 25) for zone 0.
                voice_msg = (byte)(128 + id + 24);
            }
            public override string ToString()
            {
                // Example: id 0 gives "SETs1", with the threshold right after the guard flag.
                string result = "SETs" + (Id + 1).ToString("0");
                result += (on_guard) ? "1" : "0";
                // The threshold goes out as the magnitude itself, while the reply carries raw r
                // and is converted with 113 - 2r.
                result += treshold.ToString("000");
                result += (call) ? "1" : "0";
                result += (sms) ? "1" : "0";
                result += (on_guard_monitor) ? "1" : "0";
                result += (off_guard_monitor) ? "1" : "0";
                result += (should_be_closed) ? "1" : "0";
                result += filter_time.ToString("000");
                // Writes 2 for "мин" and 1 for everything else. Milliseconds cannot be sent for
                // this zone.
                result += ((filter_units == "мин") ? 2 : 1);
                result += (ignore_time_is_on) ? "1" : "0";
                result += groups_no.ToString("000");
                result += voice_msg.ToString("000");
                TextProcessing.EncodedText encoded = TextProcessing.EncodeSMSText(sms_text, NAME_MAX_LEN, true);
                result += encoded.Length.ToString("00");
                result += encoded.ConvertedText;
                return result;
            }
            public SignalZone(string message)
            {
                // The first read position, 4, equals the length of the "sigs" Filter string.
                Id = Int32.Parse(message.Substring(4, 1));
                on_guard = Convert.ToBoolean(message[5] - 0x30);
                // Example: raw 9 gives 113 - 18 = 95, the default for zone 0. Results outside
                // 50..113 are clamped by the setter.
                treshold = (byte)(113 - byte.Parse(message.Substring(6, 3)) * 2);
                call = Convert.ToBoolean(message[9] - 0x30);
                sms = Convert.ToBoolean(message[10] - 0x30);
                on_guard_monitor = Convert.ToBoolean(message[11] - 0x30);
                off_guard_monitor = Convert.ToBoolean(message[12] - 0x30);
                should_be_closed = Convert.ToBoolean(message[13] - 0x30);
                filter_time = byte.Parse(message.Substring(14, 3));
                // Only '2' means minutes; every other character reads as seconds, matching
                // ToString, which writes only 1 or 2.
                if (message[17] == '2')
                {
                    filter_units = "мин";
                }
                else
                {
                    filter_units = "сек";
                }
                ignore_time_is_on = Convert.ToBoolean(message[18] - 0x30);
                // Same conversion as the threshold, without clamping: raw 20 gives 73.
                curr_signal = (byte)(113 - byte.Parse(message.Substring(19, 3)) * 2);
                groups_no = byte.Parse(message.Substring(22, 3));
                voice_msg = byte.Parse(message.Substring(25, 3));
                sms_len = byte.Parse(message.Substring(28, 2));
                // The text block runs from 30 to 59, so the reply must be at least 60 characters.
                sms_text = TextProcessing.DecodeSMSText(message.Substring(30, NAME_MAX_LEN * 2), sms_len);

            }
            public static string Request(int Id)
            {
                // One digit: Request(1) gives "GETs1".
                string result = "GETs" + Id.ToString("0");
                return result;
            }
            public static string Filter = "sigs";
        }
        /// <summary>
        /// Temperature zone: "SETt" to write and "temps" to read. Values are sign-magnitude bytes,
        /// and only ids 0 and 1 exist.
        /// </summary>
        [Serializable]
        public class TempZone
        {
            public int Id;
            public bool on_guard;
            public bool sms;
            public bool call;
            public bool on_guard_monitor;
            public bool off_guard_monitor;
            public bool should_be_closed;
            public byte filter_time;
            public bool ignore_time_is_on;
            public byte groups_no;
            public byte voice_msg;
            /// <summary>
            /// Filled only by the parser, from the sign-magnitude byte at 20; ToString does not
            /// write it.
            /// </summary>
            public short curr_temp = 0;
            byte sms_len;
            short TRESHOLD = 0;
            short TRESHOLD_ACT = 0;
            string _filter_units = "сек";
            string _sms_text = "";
            /// <summary>
            /// Clamped to -127..127, the range of a sign-magnitude byte.
            /// </summary>
            public short treshold
            {
                get { return TRESHOLD; }
                set
                {
                    if (value < -127)
                    {
                        TRESHOLD = -127;
                    }
                    else
                    {
                        if (value > 127)
                        {
                            TRESHOLD = 127;
                        }
                        else
                        {
                            TRESHOLD = value;
                        }
                    }

                }
            }
            public short treshold_act
            {
                get { return TRESHOLD_ACT; }
                set
                {
                    if (value < -127)
                    {
                        TRESHOLD_ACT = -127;
                    }
                    else
                    {
                        if (value > 127)
                        {
                            TRESHOLD_ACT = 127;
                        }
                        else
                        {
                            TRESHOLD_ACT = value;
                        }
                    }

                }
            }
            public string filter_units
            {
                get { return _filter_units; }
                set
                {
                    if (value == "")
                    {
                        _filter_units = "сек";
                    }
                    else
                    {
                        _filter_units = value;
                    }
                }
            }
            public string sms_text
            {
                get { return _sms_text; }
                set
                {
                    if (value.Length > NAME_MAX_LEN)
                    {
                        _sms_text = value.Substring(0, NAME_MAX_LEN);
                    }
                    else
                    {
                        _sms_text = value;
                    }
                    sms_len = (byte)_sms_text.Length;
                }
            }
            public TempZone(int id)
            {
                Id = id;
                on_guard = false;
                sms = true;
                call = true;
                off_guard_monitor = false;
                on_guard_monitor = true;
                filter_time = 30;
                filter_units = "сек";
                should_be_closed = false;
                switch (id)
                {
                    case (0):
                        // Zone 0 gets -1 and 0, zone 1 gets 100 and 90; packed for the wire these
                        // become 129, 0, 100 and 90.
                        treshold = -1;
                        treshold_act = 0;
                        sms_text = "низкая темп.";
                        break;
                    case (1):
                        treshold = 100;
                        treshold_act = 90;
                        sms_text = "высокая темп.";
                        break;
                    default:
                        throw new Exception("Zone ID out of range");
                }
                ignore_time_is_on = false;
                groups_no = 0;
                // 151 is voice message 24; id 1 uses 150, message 23.
                voice_msg = 151;
                if (id == 1)
                {
                    voice_msg = 150;
                }
            }
            /// <summary>
            /// Inverse of UnpackTempValue. Example: -5 gives 0x80 | 5 = 133.
            /// </summary>
            private byte packTempValue(short unpackedValue)
            {
                byte res = 0;
                if (unpackedValue < 0)
                {
                    res = 0x80;
                    unpackedValue *= -1;
                }
                // The setters already keep values in -127..127, so & 0x7f keeps the whole
                // magnitude. Example: 100 gives 100.
                res |= (byte)(unpackedValue & 0x7f);
                return res;
            }
            public override string ToString()
            {
                // Example: id 0 gives "SETt1"; the packed threshold follows the guard flag as
                // three digits.
                string result = "SETt" + (Id + 1).ToString("0");
                result += (on_guard) ? "1" : "0";
                // A threshold of -1 is written as "129".
                result += packTempValue(treshold).ToString("000");
                result += (call) ? "1" : "0";
                result += (sms) ? "1" : "0";
                result += (on_guard_monitor) ? "1" : "0";
                result += (off_guard_monitor) ? "1" : "0";
                result += (should_be_closed) ? "1" : "0";
                result += filter_time.ToString("000");
                // Writes 1 for "сек" and 0 for anything else. The parser reads '1' as seconds and
                // everything else as minutes.
                result += (filter_units == "сек") ? "1" : "0";
                result += (ignore_time_is_on) ? "1" : "0";
                result += groups_no.ToString("000");
                result += voice_msg.ToString("000");
                // The reply carries the current temperature between the ignore flag and the
                // groups; the command has no such field, and both place treshold_act after the
                // voice number.
                result += packTempValue(treshold_act).ToString("000");
                TextProcessing.EncodedText encoded = TextProcessing.EncodeSMSText(sms_text, NAME_MAX_LEN, true);
                result += encoded.Length.ToString("00");
                result += encoded.ConvertedText;
                return result;
            }
            /// <summary>
            /// Same decoding as the outer UnpackTempValue, kept as a private copy in this class.
            /// </summary>
            private short unpackTempValue(byte packedValue)
            {
                short res = 0;
                if ((packedValue & 0x80) == 0x80)
                {
                    res = (short)(packedValue & 0x7f);
                    res *= -1;
                }
                else
                {
                    res = (short)(packedValue & 0x7f);
                }
                return res;
            }
            public TempZone(string message)
            {
                // The first read position, 5, equals the length of the "temps" Filter string.
                Id = Int32.Parse(message.Substring(5, 1));
                on_guard = Convert.ToBoolean(message[6] - 0x30);
                byte packedTemp = Byte.Parse(message.Substring(7, 3));
                treshold = unpackTempValue(packedTemp);
                call = Convert.ToBoolean(message[10] - 0x30);
                sms = Convert.ToBoolean(message[11] - 0x30);
                on_guard_monitor = Convert.ToBoolean(message[12] - 0x30);
                off_guard_monitor = Convert.ToBoolean(message[13] - 0x30);
                should_be_closed = Convert.ToBoolean(message[14] - 0x30);
                filter_time = byte.Parse(message.Substring(15, 3));
                if (message[18] == '1')
                {
                    filter_units = "сек";
                }
                else
                {
                    filter_units = "мин";
                }
                ignore_time_is_on = Convert.ToBoolean(message[19] - 0x30);
                packedTemp = Byte.Parse(message.Substring(20, 3));
                curr_temp = unpackTempValue(packedTemp);
                groups_no = byte.Parse(message.Substring(23, 3));
                voice_msg = byte.Parse(message.Substring(26, 3));
                packedTemp = Byte.Parse(message.Substring(29, 3));
                treshold_act = unpackTempValue(packedTemp);
                sms_len = byte.Parse(message.Substring(32, 2));
                // The text block runs from 34 to 63, so the reply must be at least 64 characters.
                sms_text = TextProcessing.DecodeSMSText(message.Substring(34, NAME_MAX_LEN * 2), sms_len);
            }
            public static string Request(int Id)
            {
                // One digit: Request(1) gives "GETt1".
                string result = "GETt" + Id.ToString("0");
                return result;
            }
            public static string Filter = "temps";
        }
        /// <summary>
        /// Output (relay) configuration: "SET3" to write and "Exit" to read.
        /// </summary>
        [Serializable]
        public class Exit
        {
            public int Id;
            public byte groups_no;
            public bool invert;
            public bool zone_1;
            public bool zone_2;
            public bool zone_3;
            public bool zone_4;
            public bool w_zone_1;
            public bool w_zone_2;
            public bool w_zone_3;
            public bool w_zone_4;
            public bool w_zone_5;
            public bool w_zone_6;
            public bool w_zone_7;
            public bool w_zone_8;
            public bool w_zone_9;
            public bool w_zone_10;
            public bool w_zone_11;
            public bool w_zone_12;
            public bool ext_ADC_LOW;
            public bool ext_ADC_HIGH;
            public bool low_sig;
            public bool no_sig;
            public bool low_temp;
            public bool high_temp;
            public bool power_off;
            public bool power_on;
            public bool bat_low;
            public bool bat_off;
            public bool on_alarm;
            public bool off_alarm;
            public bool alarm_button;
            public bool confirm;
            public bool s_tamper;
            public bool s_battery;
            public bool s_test;
            public bool s_jamming;
            /// <summary>
            /// Only the four listed modes are kept, and any other value becomes "Импульс".
            /// "Светодиод" is accepted but is written as 2, and 2 reads back as "Включен".
            /// </summary>
            public string exit_type
            {
                get { return EXIT_TYPE; }
                set
                {
                    switch (value)
                    {
                        case ("Импульс"):
                        case ("Светодиод"):
                        case ("Триггер"):
                        case ("Включен"):
                            EXIT_TYPE = value; break;
                        default:
                            EXIT_TYPE = "Импульс"; break;
                    }
                }
            }
            /// <summary>
            /// Exact, case-sensitive comparison; any other text, "" included, gives false.
            /// </summary>
            public static bool ExitIsImpulse(string mode)
            {
                if (mode == "Импульс")
                    return true;

                return false;
            }
            string EXIT_TYPE = "Импульс";
            /// <summary>
            /// A byte written with three digits, 0..255; the default is 30.
            /// </summary>
            public byte dlitelnost_impulsa;
            public bool reley_is_on;
            public Exit(int id)
            {
                Id = id;
                groups_no = 0;
                invert = false;
                zone_1 = false;
                zone_2 = false;
                zone_3 = false;
                zone_4 = false;
                w_zone_1 = false;
                w_zone_2 = false;
                w_zone_3 = false;
                w_zone_4 = false;
                w_zone_5 = false;
                w_zone_6 = false;
                w_zone_7 = false;
                w_zone_8 = false;
                w_zone_9 = false;
                w_zone_10 = false;
                w_zone_11 = false;
                w_zone_12 = false;
                ext_ADC_LOW = false;
                ext_ADC_HIGH = false;
                low_sig = false;
                no_sig = false;
                low_temp = false;
                high_temp = false;
                power_off = false;
                power_on = false;
                bat_low = false;
                bat_off = false;
                on_alarm = false;
                off_alarm = false;
                alarm_button = false;
                confirm = false;
                exit_type = "Импульс";
                dlitelnost_impulsa = 30;
                reley_is_on = false;
                s_battery = false;
                s_jamming = false;
                s_tamper = false;
                s_test = false;
                // Output 0 follows wired zones 1-3, all radio zones, tamper and jamming by
                // default.
                if (id == 0)
                {
                    zone_1 = true;
                    zone_2 = true;
                    zone_3 = true;
                    zone_4 = false;
                    w_zone_1 = true;
                    w_zone_2 = true;
                    w_zone_3 = true;
                    w_zone_4 = true;
                    w_zone_5 = true;
                    w_zone_6 = true;
                    w_zone_7 = true;
                    w_zone_8 = true;
                    w_zone_9 = true;
                    w_zone_10 = true;
                    w_zone_11 = true;
                    w_zone_12 = true;
                    s_tamper = true;
                    s_jamming = true;
                    // confirm is also switched on, for output 0 only.
                    confirm = true;
                }
            }
            public Exit(string message)
            {
                // The first read position, 4, equals the length of the "Exit" Filter string;
                // groups follow at 5..7 and invert at 8.
                Id = Int32.Parse(message.Substring(4, 1));
                groups_no = byte.Parse(message.Substring(5, 3));
                invert = Convert.ToBoolean(message[8] - 0x30);
                zone_1 = Convert.ToBoolean(message[9] - 0x30);
                zone_2 = Convert.ToBoolean(message[10] - 0x30);
                zone_3 = Convert.ToBoolean(message[11] - 0x30);
                zone_4 = Convert.ToBoolean(message[12] - 0x30);
                w_zone_1 = Convert.ToBoolean(message[13] - 0x30);
                w_zone_2 = Convert.ToBoolean(message[14] - 0x30);
                w_zone_3 = Convert.ToBoolean(message[15] - 0x30);
                w_zone_4 = Convert.ToBoolean(message[16] - 0x30);
                w_zone_5 = Convert.ToBoolean(message[17] - 0x30);
                w_zone_6 = Convert.ToBoolean(message[18] - 0x30);
                w_zone_7 = Convert.ToBoolean(message[19] - 0x30);
                w_zone_8 = Convert.ToBoolean(message[20] - 0x30);
                w_zone_9 = Convert.ToBoolean(message[21] - 0x30);
                w_zone_10 = Convert.ToBoolean(message[22] - 0x30);
                w_zone_11 = Convert.ToBoolean(message[23] - 0x30);
                w_zone_12 = Convert.ToBoolean(message[24] - 0x30);
                // From here the flags run in the same order ToString writes them, from ext_ADC_LOW
                // at 25 to confirm at 38.
                ext_ADC_LOW = Convert.ToBoolean(message[25] - 0x30);
                ext_ADC_HIGH = Convert.ToBoolean(message[26] - 0x30);
                low_sig = Convert.ToBoolean(message[27] - 0x30);
                no_sig = Convert.ToBoolean(message[28] - 0x30);
                low_temp = Convert.ToBoolean(message[29] - 0x30);
                high_temp = Convert.ToBoolean(message[30] - 0x30);
                power_off = Convert.ToBoolean(message[31] - 0x30);
                power_on = Convert.ToBoolean(message[32] - 0x30);
                bat_low = Convert.ToBoolean(message[33] - 0x30);
                bat_off = Convert.ToBoolean(message[34] - 0x30);
                on_alarm = Convert.ToBoolean(message[35] - 0x30);
                off_alarm = Convert.ToBoolean(message[36] - 0x30);
                alarm_button = Convert.ToBoolean(message[37] - 0x30);
                confirm = Convert.ToBoolean(message[38] - 0x30);
                // Mode codes are 0 for pulse, 1 for trigger and 2 for on. Other characters keep
                // the previous mode.
                if (message[39] == '0')
                    exit_type = "Импульс";
                if (message[39] == '1')
                    exit_type = "Триггер";
                if (message[39] == '2')
                    exit_type = "Включен";
                // The last flag is at 47, so the reply must be at least 48 characters.
                dlitelnost_impulsa = byte.Parse(message.Substring(40, 3));
                reley_is_on = Convert.ToBoolean(message[43] - 0x30);
                s_tamper = Convert.ToBoolean(message[44] - 0x30);
                s_battery = Convert.ToBoolean(message[45] - 0x30);
                s_test = Convert.ToBoolean(message[46] - 0x30);
                s_jamming = Convert.ToBoolean(message[47] - 0x30);
            }
            public override string ToString()
            {
                // Example: id 0 gives "SET31".
                string result = "SET3" + (Id + 1).ToString("0");
                result += groups_no.ToString("000");
                result += (invert) ? "1" : "0";

                // Outgoing order puts the 12 radio zones before the 4 wired ones. The parser reads
                // wired first, at 9..12.
                result += (w_zone_1) ? "1" : "0";
                result += (w_zone_2) ? "1" : "0";
                result += (w_zone_3) ? "1" : "0";
                result += (w_zone_4) ? "1" : "0";
                result += (w_zone_5) ? "1" : "0";
                result += (w_zone_6) ? "1" : "0";
                result += (w_zone_7) ? "1" : "0";
                result += (w_zone_8) ? "1" : "0";
                result += (w_zone_9) ? "1" : "0";
                result += (w_zone_10) ? "1" : "0";
                result += (w_zone_11) ? "1" : "0";
                result += (w_zone_12) ? "1" : "0";

                result += (zone_1) ? "1" : "0";
                result += (zone_2) ? "1" : "0";
                result += (zone_3) ? "1" : "0";
                result += (zone_4) ? "1" : "0";

                result += (ext_ADC_LOW) ? "1" : "0";
                result += (ext_ADC_HIGH) ? "1" : "0";

                result += (low_sig) ? "1" : "0";
                result += (no_sig) ? "1" : "0";
                result += (low_temp) ? "1" : "0";
                result += (high_temp) ? "1" : "0";
                result += (power_off) ? "1" : "0";
                result += (power_on) ? "1" : "0";
                result += (bat_low) ? "1" : "0";
                result += (bat_off) ? "1" : "0";
                result += (on_alarm) ? "1" : "0";
                result += (off_alarm) ? "1" : "0";
                result += (alarm_button) ? "1" : "0";

                result += (confirm) ? "1" : "0";
                if (exit_type == "Импульс")
                {
                    result += "0";
                }
                else
                {
                    if (exit_type == "Триггер")
                    {
                        result += "1";
                    }
                    else
                    {
                        result += "2";
                    }
                }
                result += dlitelnost_impulsa.ToString("000");
                result += (reley_is_on) ? "1" : "0";
                result += (s_tamper) ? "1" : "0";
                result += (s_battery) ? "1" : "0";
                result += (s_test) ? "1" : "0";
                result += (s_jamming) ? "1" : "0";
                return result;
            }
            public static string Request(int Id)
            {
                // One digit: Request(1) gives "GET31".
                string result = "GET3" + Id.ToString("0");
                return result;
            }
            public static string Filter = "Exit";

        }
        /// <summary>
        /// Touch-memory key: "SETi" to write and "butn" to read. The code is 16 hex characters.
        /// </summary>
        [Serializable]
        public class IButton
        {
            public int Id;
            /// <summary>
            /// Written with two digits, so values above 99 widen the command.
            /// </summary>
            public byte owner_num;
            public bool on_off_guard;
            public bool exit1;
            public bool exit2;
            public bool exit3;
            public bool exit4;
            bool button_on = false;
            /// <summary>
            /// Wraps button_on, so setting Active does not check or change the stored code.
            /// </summary>
            public bool Active
            {
                get { return button_on; }
                set { button_on = value; }
            }
            /// <summary>
            /// Accepts exactly 16 characters that form 8 hex bytes. Example: "0001020304050607"
            /// passes, and any non-hex pair fails.
            /// </summary>
            bool CheckCode(string code)
            {
                // Only success matters: each parsed pair is discarded, and both upper- and
                // lower-case hex digits pass HexNumber.
                bool result = false;
                if (code.Length == 16)
                {
                    try
                    {
                        for (int i = 0; i < 16; i += 2)
                        {
                            string str = code.Substring(i, 2);
                            byte value = byte.Parse(str, NumberStyles.HexNumber);
                        }
                        result = true;
                    }
                    catch
                    {
                        result = false;
                    }
                }
                return result;
            }
            public string button
            {
                get 
                {
                    // An inactive key hides its stored code, so ToString sends the placeholder
                    // digits instead of it.
                    if (button_on)
                        return _button;
                    else
                        return "";
                }
                // Invalid text, including "", resets the code to the placeholder and marks the key
                // inactive.
                set 
                {
                        if (!CheckCode(value))
                        {
                            // Example: "00112233445566GG" fails on the last pair and resets the
                            // code to the placeholder.
                            _button = "0001020304050607";
                            button_on = false;
                        }
                        else
                        {

                            if (value.Length == 16)
                            {
                                _button = value;
                                button_on = true;
                            }
                        }
                 }
            }

            /// <summary>
            /// Keeps the stored code. Only the owner and the active flag are reset.
            /// </summary>
            public void Delete()
            {
                // The stored code is kept, so setting Active back to true makes the old code
                // visible again.
                owner_num = 0;
                button_on = false;
            }
            string _button = "";

            public IButton(int id)
            {
                Id = id;
                button = "0001020304050607";
                on_off_guard = true;
                exit1 = false;
                exit2 = false;
                exit3 = false;
                exit4 = false;
                // Set after the button setter, which has already made the placeholder code active.
                button_on = false;
                // owner_num starts equal to the key's own id.
                owner_num = (byte)id;
            }
            public IButton(string message)
            {
                // Two-digit id at 4..5, after the four-character "butn" Filter string.
                Id = Int32.Parse(message.Substring(4, 2));
                // The flag is read first, but the button setter then sets it again from the code's
                // validity, so an invalid code turns an active key inactive.
                button_on = Convert.ToBoolean(message[6] - 0x30);
                if (button_on)
                {
                    button = message.Substring(7, 16);
                }
                else
                {
                    // "" fails CheckCode, so the setter stores the placeholder and clears
                    // button_on.
                    button = "";
                }
                // Two-digit owner at 23..24; the last flag is at 29, so the reply needs 30
                // characters.
                owner_num = Byte.Parse(message.Substring(23, 2));
                on_off_guard = Convert.ToBoolean(message[25] - 0x30);
                exit1 = Convert.ToBoolean(message[26] - 0x30);
                exit2 = Convert.ToBoolean(message[27] - 0x30);
                exit3 = Convert.ToBoolean(message[28] - 0x30);
                exit4 = Convert.ToBoolean(message[29] - 0x30);
            }
            public override string ToString()
            {
                // Example: id 0 gives "SETi01", then the active flag and 16 hex characters.
                string result = "SETi" + (Id + 1).ToString("00");
                string helpStr = "";
                helpStr = button;
                result += (button_on) ? "1" : "0";
                // An inactive key reads as "", so the placeholder digits 00 to 07 are sent
                // instead.
                if (helpStr.Length == 16)
                {
                    result += helpStr;
                }
                else
                {
                    for (int i = 0; i < 8; i++)
                    {
                        result += i.ToString("00");
                    }
                }
                // "00" gives two digits for 0..99; larger owner numbers widen the command.
                result += owner_num.ToString("00");
                result += (on_off_guard) ? "1" : "0";
                result += (exit1) ? "1" : "0";
                result += (exit2) ? "1" : "0";
                result += (exit3) ? "1" : "0";
                result += (exit4) ? "1" : "0";
                return result;
            }
            public static string Request(int Id)
            {
                // Two digits: Request(1) gives "GETi01".
                string result = "GETi" + Id.ToString("00");
                return result;
            }
            public static string Filter = "butn";

        }
        /// <summary>
        /// General settings: "SET5" to write and "others" to read. The reply also carries the
        /// firmware version, counters and watchdog fields.
        /// </summary>
        [Serializable]
        public class Others
        {
            /// <summary>
            /// Kept in step by the money_phone setter; ToString writes the encoded length instead.
            /// </summary>
            byte money_phone_len;
            string _money_phone;
            public string money_phone
            {
                get { return _money_phone; }
                set
                {
                    // Text longer than NAME_MAX_LEN is cut, "" falls back to the default code, and
                    // anything else is kept as given.
                    if (value.Length > NAME_MAX_LEN)
                    {
                        _money_phone = value.Substring(0, NAME_MAX_LEN);
                    }
                    else
                    {
                        if (value == "")
                        {
                            _money_phone = "*111#";
                        }
                        else
                        {
                            _money_phone = value;
                        }
                    }
                    money_phone_len = (byte)_money_phone.Length;
                }
            }
            /// <summary>
            /// Underscores are dropped first. Longer input is cut to 5 characters, and anything
            /// shorter than 5 becomes "11111".
            /// </summary>
            public string pin_code
            {
                get { return _pin_code; }
                set
                {
                    // Example: "12_34_5" becomes "12345" and is kept, "1234" becomes "11111", and
                    // "1234567" is cut to "12345".
                    value = value.Replace("_", "");
                    if (value.Length > 5)
                    {
                        _pin_code = value.Substring(0, 5);
                    }
                    else
                    {
                        if (value == "" || value.Length < 5)
                        {
                            _pin_code = "11111";
                        }
                        else
                        {
                            _pin_code = value;
                        }
                    }
                }
            }
            string _pin_code = "11111";
            public bool moneyCheckIsOn;
            /// <summary>
            /// Written with three digits and read back from 44..46.
            /// </summary>
            public byte moneyTreshold;
            byte _ignore_time;
            /// <summary>
            /// Stored as a byte, so values are clamped to 0..255.
            /// </summary>
            public short ignore_time
            {
                get { return _ignore_time; }
                set
                {
                    // Example: 300 is stored as 255 and -5 as 0.
                    if (value > 255) value = 255;
                    if (value < 0) value = 0;
                    _ignore_time = (byte)value;
                }
            }
            byte _on_guard_delay;
            public short on_guard_delay
            {
                get { return _on_guard_delay; }
                set
                {
                    if (value > 255) value = 255;
                    if (value < 0) value = 0;
                    _on_guard_delay = (byte)value;
                }
            }
            byte _alarm_delay;
            public short alarm_delay
            {
                get { return _alarm_delay; }
                set
                {
                    if (value > 255) value = 255;
                    if (value < 0) value = 0;
                    _alarm_delay = (byte)value;
                }
            }
            /// <summary>
            /// Public and kept in step by the AP_name setter; ToString writes the encoded length
            /// instead.
            /// </summary>
            public byte AP_name_len;
            string _AP_name = "";
            /// <summary>
            /// Up to 50 characters. Empty input falls back to a default access point name.
            /// </summary>
            public string AP_name
            {
                get { return _AP_name; }
                set
                {
                    if (value.Length > 50) 
                    {
                        _AP_name = value.Substring(0, 50);
                    }
                    else
                    {
                        if (value.Length == 0)
                        {
                            _AP_name = "www.ab.kyivstar.net";
                        }
                        else
                        {
                            _AP_name = value;
                        }
                    }
                    // Counts characters before encoding; ToString writes the length EncodeSMSText
                    // reports.
                    AP_name_len = (byte)_AP_name.Length;
                }
            }
            /// <summary>
            /// Counters and call time carried as three-digit bytes, written and read back in the
            /// same order.
            /// </summary>
            public byte sms_to_be_send;
            public byte calls_to_be_made;
            public byte call_time;
            public byte VERSION_MAJOR;
            public byte VERSION_MINOR;
            public byte VERSION_BUILD;
            /// <summary>
            /// Parsed from five digits at 173..177; ToString sends zeros in its place.
            /// </summary>
            public UInt16 WATCHDOG_COUNTER = 0;
            public SWTypes SWType = SWTypes.Unknown;

            byte money_sms_len;
            string _money_sms_text = "";
            public string money_sms_text
            {
                get { return _money_sms_text; }
                set
                {
                    if (value.Length > NAME_MAX_LEN)
                    {
                        _money_sms_text = value.Substring(0, NAME_MAX_LEN);
                    }
                    else
                    {
                        _money_sms_text = value;
                    }
                    money_sms_len = (byte)_money_sms_text.Length;
                }
            }
            byte alb_sms_len;
            string _alb_sms_text = "";
            public string alb_sms_text
            {
                get { return _alb_sms_text; }
                set
                {
                    if (value.Length > NAME_MAX_LEN)
                    {
                        _alb_sms_text = value.Substring(0, NAME_MAX_LEN);
                    }
                    else
                    {
                        _alb_sms_text = value;
                    }
                    alb_sms_len = (byte)_alb_sms_text.Length;
                }
            }


            /// <summary>
            /// The id is not used.
            /// </summary>
            public Others(int id)
            {
                // Only these five fields get values; pin_code keeps "11111" and AP_name keeps its
                // empty initializer, since the setter's default applies only when AP_name is
                // assigned.
                ignore_time = 1;
                money_phone = "*111#";
                money_sms_text = "низкий баланс";
                alb_sms_text = "наж.трев.кнопка";
                moneyTreshold = 10;
            }
            public Others(string message)
            {
                // Fields start at index 6, the length of the "others" Filter string: phone length
                // 6..7 and text 8..37, PIN 38..42, check flag 43, threshold 44..46, ignore 47..49,
                // guard delay 50..52, and access point length 53..54.
                byte phone_len = byte.Parse(message.Substring(6, 2));
                money_phone = TextProcessing.DecodeSMSText(message.Substring(8, NAME_MAX_LEN * 2), phone_len);
                // The PIN goes through the setter, so a field with underscores becomes shorter
                // than five and falls back to "11111".
                pin_code = message.Substring(38, 5);
                moneyCheckIsOn = Convert.ToBoolean(message[43] - 0x30);
                moneyTreshold = byte.Parse(message.Substring(44, 3));
                // The parsed byte widens to short for the setter, so the 0..255 clamp never
                // changes it here.
                ignore_time = byte.Parse(message.Substring(47, 3));
                on_guard_delay = byte.Parse(message.Substring(50, 3));
                byte AP_len = byte.Parse(message.Substring(53, 2));
                // The access point field is always 100 encoded characters (50 * 2).
                AP_name = TextProcessing.DecodeSMSText(message.Substring(55, 100), AP_len);
                // Version fields at 155..163, right after the 100-character access point block.
                VERSION_MAJOR = byte.Parse(message.Substring(155, 3));
                VERSION_MINOR = byte.Parse(message.Substring(158, 3));
                VERSION_BUILD = byte.Parse(message.Substring(161, 3));
                sms_to_be_send = byte.Parse(message.Substring(164, 3));
                calls_to_be_made = byte.Parse(message.Substring(167, 3));
                call_time = byte.Parse(message.Substring(170, 3));
                WATCHDOG_COUNTER = UInt16.Parse(message.Substring(173, 5));
                // The character at index 178 gives the firmware kind: S, A, or Unknown for
                // anything else.
                switch (message[178])
                {
                    case ('S'):
                        SWType = SWTypes.Simple;
                        break;
                    case ('A'):
                        SWType = SWTypes.Advanced;
                        break;
                    default:
                        SWType = SWTypes.Unknown;
                        break;
                }
                // Alarm delay at 179..181, then two texts with their lengths at 182 and 214; the
                // last block ends at 245, so the reply needs 246 characters.
                alarm_delay = byte.Parse(message.Substring(179, 3));
                byte len = byte.Parse(message.Substring(182, 2));
                money_sms_text = TextProcessing.DecodeSMSText(message.Substring(184, NAME_MAX_LEN * 2), len);
                len = byte.Parse(message.Substring(214, 2));
                alb_sms_text = TextProcessing.DecodeSMSText(message.Substring(216, NAME_MAX_LEN * 2), len);

            }
            public override string ToString()
            {
                // Outgoing layout: money phone, PIN, flag, threshold, ignore time, guard delay,
                // access point name, the three counters, five zeros, alarm delay and the two
                // texts. The version and firmware kind are not sent.
                string result = "SET5";
                TextProcessing.EncodedText encoded = TextProcessing.EncodeSMSText(money_phone, NAME_MAX_LEN, true);
                result += encoded.Length.ToString("00");
                result += encoded.ConvertedText;
                // Always exactly five characters from the setter or the initializer, which keeps
                // every later field aligned.
                result += pin_code;
                result += (moneyCheckIsOn) ? "1" : "0";
                result += moneyTreshold.ToString("000");
                // ignore_time is a short that the setter keeps in 0..255, so "000" always gives
                // three digits.
                result += ignore_time.ToString("000");
                result += on_guard_delay.ToString("000");
                // The access point text is encoded with a 50-character limit instead of
                // NAME_MAX_LEN.
                encoded = TextProcessing.EncodeSMSText(AP_name, 50, true);
                result += encoded.Length.ToString("00");
                result += encoded.ConvertedText;
                result += sms_to_be_send.ToString("000");
                result += calls_to_be_made.ToString("000");
                result += call_time.ToString("000");
                // Five zeros go where the reply carries the watchdog counter.
                result += "00000";
                result += alarm_delay.ToString("000");
                encoded = TextProcessing.EncodeSMSText(money_sms_text, NAME_MAX_LEN, true);
                result += encoded.Length.ToString("00");
                result += encoded.ConvertedText;

                encoded = TextProcessing.EncodeSMSText(alb_sms_text, NAME_MAX_LEN, true);
                result += encoded.Length.ToString("00");
                result += encoded.ConvertedText;

                return result;
            }
            public static string Request()
            {
                string result = "GET5";
                return result;
            }
            public static string Filter = "others";

        }

        /// <summary>
        /// Key fob button settings: "SETb" to write and "brel" to read.
        /// </summary>
        [Serializable]
        public class Brelok
        {
            /// <summary>
            /// Not part of either message; the parser and ToString ignore it, as they do OwnerId.
            /// </summary>
            public string Code;
            public byte main_btn_groups;
            public byte secondary_btn_groups;
            public byte alarm_btn_groups;
            public byte off_btn_groups;
            byte sms_len;
            public bool main_btn_on;
            public bool secondary_btn_on;
            public bool alarm_btn_on;
            public bool off_btn_on;
            public byte voice_msg;
            public string sms_text
            {
                get { return _sms_text; }
                set
                {
                    if (value.Length > NAME_MAX_LEN)
                    {
                        _sms_text = value.Substring(0, NAME_MAX_LEN);
                    }
                    else
                    {
                        _sms_text = value;
                    }
                    sms_len = (byte)_sms_text.Length;
                }
            }
            string _sms_text = "";
            public byte OwnerId = 0;

            /// <summary>
            /// All groups, buttons and the voice number start at 0, and sms_text is "".
            /// </summary>
            public Brelok()
            {

            }

            public Brelok(string message)
            {
                // Groups at 4..15, starting at the length of the "brel" Filter string.
                main_btn_groups = Convert.ToByte(message.Substring(4, 3));
                secondary_btn_groups = Convert.ToByte(message.Substring(7, 3));
                alarm_btn_groups = Convert.ToByte(message.Substring(10, 3));
                off_btn_groups = Convert.ToByte(message.Substring(13, 3));
                main_btn_on = Convert.ToBoolean(message[16] - 0x30);
                secondary_btn_on = Convert.ToBoolean(message[17] - 0x30);
                alarm_btn_on = Convert.ToBoolean(message[18] - 0x30);
                off_btn_on = Convert.ToBoolean(message[19] - 0x30);
                // Voice number at 20..22, then the length at 23..24 and the text at 25..54, so the
                // reply needs 55 characters.
                voice_msg = Convert.ToByte(message.Substring(20, 3));
                sms_len = byte.Parse(message.Substring(23, 2));
                sms_text = TextProcessing.DecodeSMSText(message.Substring(25, NAME_MAX_LEN * 2), sms_len);
            }
            public override string ToString()
            {
                // Both prefixes are four characters and the order is the same, so every field sits
                // at the same position in the command and the reply.
                string result = "SETb";
                result += main_btn_groups.ToString("000");
                result += secondary_btn_groups.ToString("000");
                result += alarm_btn_groups.ToString("000");
                result += off_btn_groups.ToString("000");
                result += (main_btn_on) ? "1" : "0";
                result += (secondary_btn_on) ? "1" : "0";
                result += (alarm_btn_on) ? "1" : "0";
                result += (off_btn_on) ? "1" : "0";
                result += voice_msg.ToString("000");
                TextProcessing.EncodedText encoded = TextProcessing.EncodeSMSText(sms_text, NAME_MAX_LEN, true);
                result += encoded.Length.ToString("00");
                result += encoded.ConvertedText;
                return result;
            }
            public static string Request(int i)
            {
                // Two digits: Request(1) gives "GETb01".
                string result = "GETb" + i.ToString("00");
                return result;
            }
            public static string Filter = "brel";
        }
        /// <summary>
        /// Per-owner bit masks: bit n refers to owner n. Both are 5-digit fields, 0..65535.
        /// </summary>
        [Serializable]
        public class OwnerNotiffs
        {
            public UInt16 call_notiffs;
            public UInt16 sms_notiffs;
            public int Id = 0;

            public OwnerNotiffs(int id)
            {
                Id = id;
                // Example: id 2 gives an SMS mask of 4, only its own bit, and no calls.
                call_notiffs = 0;
                sms_notiffs = (UInt16)(1 << id);
            }
            public OwnerNotiffs(string message)
            {
                // Id at 6..7, starting at the length of the "notifs" Filter string; the call mask
                // ends at 17, so the reply needs 18 characters.
                Id = Int32.Parse(message.Substring(6, 2));
                sms_notiffs = UInt16.Parse(message.Substring(8, 5));
                call_notiffs = UInt16.Parse(message.Substring(13, 5));
            }
            public override string ToString()
            {
                // Outgoing order is call then sms. The reply gives sms at 8 and call at 13.
                string result = "SET4" + (Id + 1).ToString("00");
                // Example: id 0 with default masks gives "SET4010000000001".
                result += call_notiffs.ToString("00000");
                result += sms_notiffs.ToString("00000");
                return result;
            }
            public static string Request(int Id)
            {
                // Two digits: Request(1) gives "GET401".
                string result = "GET4" + Id.ToString("00");
                return result;
            }
            public static string Filter = "notifs";
        }
        /// <summary>
        /// Power and battery zone: "SETp" to write and "power" to read. Only ids 0..3 exist.
        /// Thresholds are volts for external and internal power.
        /// </summary>
        [Serializable]
        public class PowerZone
        {
            public int Id;
            byte name_len;
            /// <summary>
            /// Display label cut to 10 characters, not NAME_MAX_LEN; neither the command nor the
            /// reply carries it.
            /// </summary>
            public string name
            {
                get { return _name; }
                set
                {
                    if (value.Length > 10)
                    {
                        _name = value.Substring(0, 10);
                    }
                    else
                    {
                        _name = value;
                    }
                    name_len = (byte)_name.Length;
                }
            }
            /// <summary>
            /// Ids 0..3 give the four fixed labels; any other id gives "UnknownPZone".
            /// </summary>
            static string GetZoneName(int id)
            {
                string result = string.Empty;
                switch (id)
                {
                    case (0):
                        result = "Пит.выкл."; break;
                    case (1):
                        result = "Пит.вкл."; break;
                    case (2):
                        result = "Бат.низк."; break;
                    case (3):
                        result = "Бат.разр."; break;
                    default:
                        result = "UnknownPZone"; break;
                }
                return result;
            }
            string _name = "";
            public bool on_guard;
            public bool off_guard_monitor;
            public bool on_guard_monitor;
            byte sms_len;
            string _sms_text = "";
            public string sms_text
            {
                get { return _sms_text; }
                set
                {
                    if (value.Length > NAME_MAX_LEN)
                    {
                        _sms_text = value.Substring(0, NAME_MAX_LEN);
                    }
                    else
                    {
                        _sms_text = value;
                    }
                    sms_len = (byte)_sms_text.Length;
                }
            }
            /// <summary>
            /// Capped at 18 V (about 270.8 raw) and not limited below.
            /// </summary>
            public float treshold_ext
            {
                get { return _treshold_ext; }
                set
                {
                    if (value > 18)
                        value = 18;
                    _treshold_ext = value;
                }
            }
            float _treshold_ext;
            public float treshold_int
            {
                get { return _treshold_int; }
                set
                {
                    if (value > 18)
                        value = 18;
                    _treshold_int = value;
                }
            }
            float _treshold_int;
            public byte groups_no;
            public bool ignore_time_is_on;
            public byte voice_msg;
            /// <summary>
            /// Same coefficient as ADCZone, declared again in this class.
            /// </summary>
            static double VoltageKoefficient = 0.06645751633986928;

            public PowerZone(int id)
            {
                Id = id;
                on_guard = true;
                off_guard_monitor = true;
                on_guard_monitor = true;
                ignore_time_is_on = true;
                groups_no = 0;
                // Voice messages start at 146 (message 19) for zone 0.
                voice_msg = (byte)(128 + id + 18);
                switch (id)
                {
                    case (0):
                        // Defaults in volts: 12.0 and 12.0, 13.0 and 13.0, 11.5 and 6.8, 11.0 and
                        // 6.5 for ids 0..3. Example: 6.8 V encodes as about 102.
                        treshold_ext = 12.0f;
                        treshold_int = 12.0f;
                        name = GetZoneName(id);
                        sms_text = "питание выкл.";
                        break;
                    case (1):
                        treshold_ext = 13.0f;
                        treshold_int = 13.0f;
                        name = GetZoneName(id);
                        sms_text = "питание вкл.";
                        break;
                    case (2):
                        treshold_ext = 11.5f;
                        treshold_int = 6.8f;
                        name = GetZoneName(id);
                        sms_text = "аккум. разряжен";
                        break;
                    case (3):
                        treshold_ext = 11.0f;
                        treshold_int = 6.5f;
                        name = GetZoneName(id);
                        sms_text = "выключение";
                        break;
                    default:
                        throw new Exception("Wrong ID for PowerZone");
                }
            }
            public override string ToString()
            {
                // Example: id 0 gives "SETp1"; the thresholds follow the group mask, and the text
                // comes last.
                string result = "SETp" + (Id + 1).ToString("0");
                result += (on_guard) ? "1" : "0";
                result += (off_guard_monitor) ? "1" : "0";
                result += (on_guard_monitor) ? "1" : "0";
                result += groups_no.ToString("000");
                // Example: 12.0 / 0.0664575 is about 180.6, and the "000" format rounds it to
                // "181".
                float trExt = (float)(treshold_ext / VoltageKoefficient);
                result += trExt.ToString("000");
                float trInt = (float)(treshold_int / VoltageKoefficient);
                result += trInt.ToString("000");
                result += voice_msg.ToString("000");
                result += (ignore_time_is_on) ? "1" : "0";
                TextProcessing.EncodedText encoded = TextProcessing.EncodeSMSText(sms_text, NAME_MAX_LEN, true);
                result += encoded.Length.ToString("00");
                result += encoded.ConvertedText;
                return result;
            }
            public PowerZone(string message)
            {
                // The first read position, 5, equals the length of the "power" Filter string.
                Id = Int32.Parse(message.Substring(5, 1));
                on_guard = Convert.ToBoolean(message[6] - 0x30);
                off_guard_monitor = Convert.ToBoolean(message[7] - 0x30);
                on_guard_monitor = Convert.ToBoolean(message[8] - 0x30);
                sms_text = "";
                // The reply puts the text at 11..40, before the thresholds at 41..46, while the
                // command puts the text last.
                sms_len = byte.Parse(message.Substring(9, 2));
                sms_text = TextProcessing.DecodeSMSText(message.Substring(11, NAME_MAX_LEN * 2), sms_len);
                // The raw value times the coefficient gives volts. Example: 181 gives about 12.03
                // V.
                float trExt = (float)(Int32.Parse(message.Substring(41, 3)) * VoltageKoefficient);
                // Raw values from 271 up give more than 18 V and are stored as 18 by the setter;
                // the ignore flag at 53 means the reply needs 54 characters.
                treshold_ext = trExt;
                float trInt = (float)(Int32.Parse(message.Substring(44, 3)) * VoltageKoefficient);
                treshold_int = trInt;
                groups_no = byte.Parse(message.Substring(47, 3));
                voice_msg = byte.Parse(message.Substring(50, 3));
                ignore_time_is_on = Convert.ToBoolean(message[53] - 0x30);
                // The display name always comes from the id and is never taken from the message.
                name = GetZoneName(Id);
            }
            public static string Request(int Id)
            {
                // One digit: Request(1) gives "GETp1".
                string result = "GETp" + Id.ToString("0");
                return result;
            }
            public static string Filter = "power";

        }
    }
}
