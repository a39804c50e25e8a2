/*
 * Converts an alarm panel's settings between objects and fixed-width text commands. Most nested
 * classes model one settings block and follow the same pattern. A constructor taking an index
 * fills defaults, ToString builds a "SET" command from the fields, a constructor taking a reply
 * string reads the fields back from fixed character offsets, and a static method builds the
 * matching "GET" request. Property setters trim texts, clamp numbers or fall back to defaults, and
 * several also update a length byte or an on flag, so the order in which a constructor assigns
 * fields can change the result. Static helpers convert group masks and voice-message bytes to and
 * from text, and GetAllReadCommands lists the GET requests for the blocks in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Encoders
{
    /// <summary>
    /// Acts only as a container. Every member declared directly in it is static, so the helpers and
    /// nested classes are used without an instance, and the nested classes share no instance state
    /// through it.
    /// </summary>
    public class Multizone_HW1
    {
        /// <summary>
        /// Turns a ';'-separated list of group indexes into a bit mask. An empty string gives 0.
        /// </summary>
        public static byte GetGroupsFromString(string groupString)
        {
            // Accumulated as an int so bits can be ORed in without casting on each step. Only the
            // final return trims the value to a byte.
            int result = 0;
            // The length is checked before splitting, so "" returns 0 at once. A null string
            // throws here, outside the try, instead of giving 0.
            if (groupString.Length > 0)
            {
                // Any parse failure resets the whole mask to 0, not just the bad entry, so "1;x"
                // gives 0 even though index 1 was valid.
                try
                {
                    // RemoveEmptyEntries drops blanks, so "1;;3;" is read as indexes 1 and 3 and
                    // gives 2 + 8 = 10.
                    string[] groupArray = groupString.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    // Each index sets bit 2^index through Math.Pow. Bits are ORed, so a repeated
                    // index such as "2;2" still gives 4, and "0;3" gives 1 | 8 = 9.
                    foreach (string str in groupArray)
                        result |= (int)Math.Pow(2, double.Parse(str));

                }
                catch { result = 0; }

            }
            // The cast keeps only the low 8 bits, so an index of 8 or more adds nothing.
            return (byte)result;
        }
        /// <summary>
        /// Reverse of GetGroupsFromString: lists the set bits of the mask from low to high,
        /// separated by ';'. For example 5 gives "0;2" and 0 gives "".
        /// </summary>
        public static string GetGroupsStirngFromByte(byte groupByte)
        {
            // Widened to int so the mask test below compares int values against the powers of two.
            int groups = groupByte;
            string result = "";
            // A zero mask skips the loop and returns the empty string, the same text
            // GetGroupsFromString turns back into 0.
            if (groups > 0)
            {
                // Tests exactly the eight bits of the byte argument, from bit 0 upward, so the
                // indexes always come out in ascending order.
                for (int i = 0; i < 8; i++)
                {
                    var v = (int)Math.Pow(2, i);
                    // v runs through 1, 2, 4 … 128. For 0x0A only bits 1 and 3 match, so result
                    // becomes "1;3;" before the trailing ';' is cut, giving "1;3".
                    if ((groups & v) == v) result += i + ";";
                }
                // Drops the trailing separator that the loop leaves after the last index.
                if (result.EndsWith(";")) result = result.Substring(0, result.Length - 1);
            }
            return result;
        }
        /// <summary>
        /// Bit 0x80 marks a voice message as enabled. The remaining bits hold a zero-based message
        /// number, which is shown one-based, so 0x82 gives "3" and any value without 0x80 gives
        /// "нет".
        /// </summary>
        public static string GetVoiceMsgFromByte(short voiceMessage)
        {
            string callVoiceMsg = "нет";
            ///если включен вывод речевого сообщенийя
            if ((voiceMessage & 0x80) > 0)
            {
                // Clearing bit 0x80 leaves every other bit of the short, including those above the
                // low byte, so 0x182 becomes 0x102 and is shown as "259".
                voiceMessage = (short)(voiceMessage & (~0x80));
                // Adds 1 because the stored number is zero-based. The text is built from the int
                // sum, not from the short.
                callVoiceMsg = Convert.ToString(voiceMessage + 1);
            }
            else
            {
                callVoiceMsg = "нет";
            }
            return callVoiceMsg;
        }
        /// <summary>
        /// Reverse of GetVoiceMsgFromByte: "5" gives (5 - 1) | 0x80 = 0x84. A non-numeric string
        /// other than "" or "нет" throws from Convert.ToInt32.
        /// </summary>
        public static byte GetVoiceMsgFromString(string voiceMessage)
        {
            int voiceByte = 0;
            // Both the empty string and the "no message" text map to 0. Bit 0x80 is clear there,
            // so GetVoiceMsgFromByte reads it back as "нет".
            if (voiceMessage == "" || voiceMessage == "нет")
            {
                voiceByte = 0;
            }
            else
            {
                // Subtracts 1 to store the number zero-based. "1" gives 0 | 0x80 = 0x80, read back
                // as "1". "0" gives -1, which stays -1 after the OR and becomes 0xFF in the cast,
                // read back as "128".
                voiceByte = Convert.ToInt32(voiceMessage) - 1;
                voiceByte |= 0x80;
            }
            // The cast keeps only the low byte, so the message number must be between 1 and 128 to
            // round-trip.
            return (byte)voiceByte;
        }

        /// <summary>
        /// A carriage return plus a line feed. The field is public, static and not readonly, so any
        /// assignment changes it for every caller.
        /// </summary>
        public static string NewLine = "\r\n";
        public static string CheckSumSeparator = "|";

        /// <summary>
        /// Others sets this from a single letter at the end of a reply. Its ToString does not write
        /// it back, so the numeric values matter only inside the program.
        /// </summary>
        public enum SWTypes
        {
            Simple = 0,
            Advanced = 1,
            Unknown = 2
        }

        /// <summary>
        /// Builds one read request for every block the panel holds. The loops pass 1-based numbers,
        /// while the SET commands write Id + 1 from 0-based Ids. This list has no Brelok or HWInfo
        /// request.
        /// </summary>
        public static List<string> GetAllReadCommands(ConfiguratorTypes type)
        {
            // Requests come out in a fixed order: ten owners, four wired zones, twelve radio
            // zones, two each of ADC, temperature and signal zones, four exits, four power zones,
            // twenty iButtons, ten notification blocks and one Others block, 71 strings in all.
            List<string> result = new List<string>();
            // Owner numbers are written with two digits, from "GET001" to "GET010".
            for (int i = 1; i <= 10; i++)
                result.Add(Owner.RequestOwner(i));
            // Wired zone numbers take one digit, giving "GET11" to "GET14".
            for (int i = 1; i <= 4; i++)
                result.Add(WiredZone.RequestZone(i));
            // Radio zone numbers take two digits, giving "GETw01" to "GETw12".
            for (int i = 1; i <= 12; i++)
                result.Add(RadioZone.RequestZone(i));
            for (int i = 1; i <= 2; i++)
                result.Add(ADCZone.RequestADCZone(i));
            for (int i = 1; i <= 2; i++)
                result.Add(TempZone.RequestTempZone(i));
            for (int i = 1; i <= 2; i++)
                result.Add(SignalZone.RequestSignalZone(i));
            for (int i = 1; i <= 4; i++)
                result.Add(Exit.RequestExit(i));
            // Power zones go through PowerZone.Request, which writes one digit, so these are
            // "GETp1" to "GETp4".
            for (int i = 1; i <= 4; i++)
                result.Add(PowerZone.Request(i));
            // iButton numbers take two digits, giving "GETi01" to "GETi20".
            for (int i = 1; i <= 20; i++)
                result.Add(IButton.RequestIButton(i));
            for (int i = 1; i <= 10; i++)
                result.Add(OwnerNotiffs.RequestOwnerNotiffs(i));
            // The Others block has no number and is requested once, as "GET5", after all the
            // numbered blocks.
            result.Add(Others.RequestOthers());
            return result;
        }

        public class HWInfo
        {
            public static string Fileter = "HWI";
            /// <summary>
            /// Starts as Unknown, so an object made with the parameterless constructor keeps that
            /// value and its ToString returns "SEThU".
            /// </summary>
            public ConfiguratorTypes ConfigType = ConfiguratorTypes.Unknown;

            public HWInfo()
            {
            }

            /// <summary>
            /// The configurator type is taken from the character at index 3. A message shorter than
            /// 4 characters, or any letter other than 'S' or 'A', leaves it Unknown.
            /// </summary>
            public HWInfo(string message)
            {
                ConfigType = ConfiguratorTypes.Unknown;
                if (message.Length >= 4)
                {
                    switch (message[3])
                    {
                        case 'S':
                            ConfigType = ConfiguratorTypes.Simple;
                            break;
                        case 'A':
                            ConfigType = ConfiguratorTypes.Advanced;
                            break;
                        default:
                            ConfigType = ConfiguratorTypes.Unknown;
                            break;
                    }
                }
            }

            public static string RequestHWInfo()
            {
                return "GETh";
            }

            /// <summary>
            /// Writes one letter per type. Unknown and any other value both become "U", which the
            /// parser above reads back as Unknown.
            /// </summary>
            public override string ToString()
            {
                // The command is always five characters: the four-character prefix and one type
                // letter chosen below.
                String result = "SETh";
                switch (ConfigType)
                {
                    case ConfiguratorTypes.Advanced:
                        result += "A";
                        break;
                    case ConfiguratorTypes.Simple:
                        result += "S";
                        break;
                    case ConfiguratorTypes.Unknown:
                        result += "U";
                        break;
                    default:
                        result += "U";
                        break;
                }
                return result;
            }
        }

        /// <summary>
        /// One owner phone entry. The positions and field order in ToString and in the parsing
        /// constructor must stay in step with the panel's fixed-width layout.
        /// </summary>
        public class Owner
        {
            public static string Filter = "owner";
            public int Id;
            private string _Phone = "";
            /// <summary>
            /// Public, static and writable. ToString loops i from 1 while it is below this value,
            /// so the default 14 gives 13 number slots, and changing it changes the width of every
            /// owner command.
            /// </summary>
            public static int PHONE_MAX_LENGTH = 14;
            /// <summary>
            /// Filled only from a reply. There it is the two-digit length that decides how many
            /// digit pairs the parser reads, while ToString measures the phone text itself.
            /// </summary>
            private byte phone_len;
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
            public int call_notiffs;
            public int sms_notiffs;
            public bool low_sig;
            public bool no_sig;
            public bool temp;
            public byte groups_no;
            public bool power;
            public bool alarm_button;
            /// <summary>
            /// Both action fields start as "Игнорировать", the text ToString encodes as 0. An owner
            /// parsed from a reply keeps this value when the reply character is not 0, 1 or 2.
            /// </summary>
            private string _action_answer = "Игнорировать";
            private string _action_reject = "Игнорировать";

            public string Phone
            {
                // A disabled owner always reports an empty phone, even if a number is stored.
                get { if (owner_on) return _Phone; else return ""; }
                // Only numbers that start with '+' and are 4 to 13 characters long are accepted.
                // Setting such a number also turns the owner on. Any other value, including "",
                // leaves both the phone and owner_on unchanged.
                set { if (value.Length > 3 && value.Length <= 13 && value.StartsWith("+")) { _Phone = value; owner_on = true; } }
            }

            public string action_answer
            {
                get { return _action_answer; }
                set
                {
                    // Only the two stop actions are kept. Any other text falls back to
                    // "Игнорировать", the value ToString encodes as 0.
                    switch (value)
                    {
                        case "Стоп этот номер":
                        case "Стоп все":
                            {
                                _action_answer = value;
                            }
                            break;
                        default: _action_answer = "Игнорировать"; break;
                    }
                }
            }

            public string action_reject
            {
                get { return _action_reject; }
                set
                {
                    // The same filter as action_answer: only the two stop actions survive.
                    // Anything else, including null, which a switch sends to the default branch,
                    // becomes "Игнорировать".
                    switch (value)
                    {
                        case "Стоп этот номер":
                        case "Стоп все":
                            {
                                _action_reject = value;
                            }
                            break;
                        default: _action_reject = "Игнорировать"; break;
                    }
                }
            }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="id">From 0 to 9</param>
            public Owner(int id)
            {
                // Stays zero-based. ToString adds 1 when it writes the number, so id 0 goes out as
                // "01" and id 9 as "10".
                Id = id;
                // An empty phone is rejected by the setter, so _Phone stays "". The Phone getter
                // returns "" because owner_on is false here.
                Phone = "";
                phone_len = 0;
                // New owners start with call, SMS, all four wired-zone flags, all twelve
                // radio-zone flags and the four alarm and system flags set. The ADC input, guard
                // switching, exits and extra alerts start clear.
                call = true;
                sms = true;
                zone_1 = true;
                zone_2 = true;
                zone_3 = true;
                zone_4 = true;
                ext_ADC_1 = false;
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
                // Left false for a new entry, so the Phone getter returns "" and ToString writes
                // the on flag as 0, a length of "00" and 13 'a' fillers.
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
                // Assigned through the properties, so the stored texts are always among the three
                // values ToString knows how to encode.
                action_answer = "Игнорировать";
                action_reject = "Игнорировать";
                call_notiffs = 0;
                sms_notiffs = 0;
                low_sig = false;
                no_sig = false;
                temp = false;
                groups_no = 0;
                power = false;
                alarm_button = false;
            }

            /// <summary>
            /// Creates command to set owner
            /// </summary>
            /// <returns> Command to set owner</returns>
            public override String ToString()
            {
                String result = "";
                // Layout: "SET0" + two-digit 1-based id + on flag + two-digit length + 13 digit
                // slots + flags. Owner 0 starts "SET001".
                result = "SET0" + (Id + 1).ToString("00");
                string phone = "";
                result += (owner_on == true ? "1" : "0");
                // Read through the property, so a disabled owner contributes "" here and its
                // stored number is not sent.
                phone = Phone;
                // Dashes are removed before the length is taken, so the two-digit length counts
                // only the '+' and the characters actually sent.
                phone = phone.Replace("-", "");
                // The length counts the leading '+'. For "+380501234567" it is 13, and only the 12
                // digits after '+' are written.
                result += phone.Length.ToString("00");
                int i;
                if (owner_on == false)
                {
                    // A disabled owner sends 13 'a' fillers, so the flag fields always start at
                    // the same offset.
                    for (i = 1; i < PHONE_MAX_LENGTH; i++)
                    {
                        result += "a";
                    }
                }
                else
                {
                    for (i = 1; i < PHONE_MAX_LENGTH; i++)
                    {
                        // The loop starts at 1 to skip the '+'. Positions past the end are padded
                        // with 'a', so the number block is always 13 characters.
                        if (i < phone.Length)
                        {
                            result += phone[i].ToString();
                        }
                        else
                        {
                            result += "a";
                        }
                    }
                }
                // The flags start at index 22, one '1' or '0' each. Their order must match the
                // order the parser reads from index 35 of a reply.
                result += call == true ? "1" : "0";
                result += sms == true ? "1" : "0";
                result += zone_1 == true ? "1" : "0";
                result += zone_2 == true ? "1" : "0";
                result += zone_3 == true ? "1" : "0";
                result += zone_4 == true ? "1" : "0";
                result += ext_ADC_1 == true ? "1" : "0";
                result += w_zone_1 == true ? "1" : "0";
                result += w_zone_2 == true ? "1" : "0";
                result += w_zone_3 == true ? "1" : "0";
                result += w_zone_4 == true ? "1" : "0";
                result += w_zone_5 == true ? "1" : "0";
                result += w_zone_6 == true ? "1" : "0";
                result += w_zone_7 == true ? "1" : "0";
                result += w_zone_8 == true ? "1" : "0";
                result += w_zone_9 == true ? "1" : "0";
                result += w_zone_10 == true ? "1" : "0";
                result += w_zone_11 == true ? "1" : "0";
                result += w_zone_12 == true ? "1" : "0";
                // With call at 22, the twelve radio-zone flags end at 40, so turn_alarm_on lands
                // at 41 and exit_4 at 49. The answer action follows at 50.
                result += turn_alarm_on == true ? "1" : "0";
                result += turn_alarm_off == true ? "1" : "0";
                result += set_system == true ? "1" : "0";
                result += auto_answer == true ? "1" : "0";
                result += on_off_guard == true ? "1" : "0";
                result += exit_1 == true ? "1" : "0";
                result += exit_2 == true ? "1" : "0";
                result += exit_3 == true ? "1" : "0";
                result += exit_4 == true ? "1" : "0";
                // The answer action is written before the reject action. The parser reads them in
                // the opposite order, from index 63 for reject and 64 for answer, so the order
                // here must match what the panel expects.
                if (action_answer == "Стоп этот номер")
                {
                    result += "1";
                }
                else if (action_answer == "Стоп все")
                {
                    result += "2";
                }
                else
                {
                    result += "0";
                }
                // The reject action uses the same codes and goes to index 51, right after the
                // answer action.
                if (action_reject == "Стоп этот номер")
                {
                    result += "1";
                }
                else if (action_reject == "Стоп все")
                {
                    result += "2";
                }
                else
                {
                    result += "0";
                }
                // The three alert flags take indexes 52 to 54, and the group digits take 55 to 57.
                result += low_sig == true ? "1" : "0";
                result += no_sig == true ? "1" : "0";
                result += temp == true ? "1" : "0";
                // groups_no is written as three decimal digits, 0 to 255.
                result += groups_no.ToString("000");
                result += power == true ? "1" : "0";
                result += alarm_button == true ? "1" : "0";
                // The finished command is 60 characters, ending with power at 58 and alarm_button
                // at 59.
                return result;
            }

            /// <summary>
            /// Parse and sets owner's parameters from command. From xml-file
            /// </summary>
            /// <param name="message">Comman from configurator containing owner's parameters</param>
            public Owner(String message)
            {
                // Reads the owner number from the two digits at 5 and 6. The value is stored as
                // read and is not converted back to 0-based.
                Id = int.Parse(message[5].ToString() + message[6].ToString());
                string phone = "";
                // Assigned directly to the field, not through Phone, so the reply decides the on
                // state even when the number that follows is rejected by the setter.
                owner_on = Convert.ToBoolean(message[7] - '0');
                // Two decimal digits at 8 and 9. byte.Parse throws on any other character, and
                // nothing here catches it.
                phone_len = byte.Parse(message.Substring(8, 2));
                // A length of 0 means no number. The digit loop would read nothing in that case
                // anyway, since its bound, (0 - 1) × 2 + 11 = 9, is below its start.
                if (phone_len > 0)
                {
                    // Each character taken in the loop below must be a decimal digit, because
                    // int.Parse throws otherwise. A reply with other characters in those positions
                    // stops the whole parse.
                    phone = "+";
                    // In the reply each phone digit takes two characters and only the first of
                    // each pair is used. phone_len counts the '+', so it gives phone_len - 1
                    // digits starting at index 11. For example, a length of 13 reads 12 digits at
                    // 11, 13, …, 33.
                    for (int i = 11; i < (phone_len - 1) * 2 + 11; i += 2)
                        phone += int.Parse(message[i].ToString()).ToString();
                }
                else
                {
                    phone = "";
                }
                // An enabled owner still meets the setter's rule. A length of 2 builds "+5", which
                // is too short, so _Phone stays "" while owner_on, already read from index 7,
                // remains true.
                if (owner_on == false)
                {
                    phone = "";
                }
                // A disabled owner is given "", which the setter rejects, so Phone keeps its
                // earlier value and owner_on stays false.
                Phone = phone;
                // Each flag is read as one character minus '0'. Any character other than '0'
                // counts as true.
                call = Convert.ToBoolean(message[35] - '0');
                sms = Convert.ToBoolean(message[36] - '0');
                zone_1 = Convert.ToBoolean(message[37] - '0');
                zone_2 = Convert.ToBoolean(message[38] - '0');
                zone_3 = Convert.ToBoolean(message[39] - '0');
                zone_4 = Convert.ToBoolean(message[40] - '0');
                ext_ADC_1 = Convert.ToBoolean(message[41] - '0');
                w_zone_1 = Convert.ToBoolean(message[42] - '0');
                w_zone_2 = Convert.ToBoolean(message[43] - '0');
                w_zone_3 = Convert.ToBoolean(message[44] - '0');
                w_zone_4 = Convert.ToBoolean(message[45] - '0');
                w_zone_5 = Convert.ToBoolean(message[46] - '0');
                w_zone_6 = Convert.ToBoolean(message[47] - '0');
                w_zone_7 = Convert.ToBoolean(message[48] - '0');
                w_zone_8 = Convert.ToBoolean(message[49] - '0');
                w_zone_9 = Convert.ToBoolean(message[50] - '0');
                w_zone_10 = Convert.ToBoolean(message[51] - '0');
                w_zone_11 = Convert.ToBoolean(message[52] - '0');
                w_zone_12 = Convert.ToBoolean(message[53] - '0');
                // The flags continue one character each, in the same order ToString writes them,
                // from call at 35 to exit_4 at 62.
                turn_alarm_on = Convert.ToBoolean(message[54] - '0');
                turn_alarm_off = Convert.ToBoolean(message[55] - '0');
                set_system = Convert.ToBoolean(message[56] - '0');
                auto_answer = Convert.ToBoolean(message[57] - '0');
                on_off_guard = Convert.ToBoolean(message[58] - '0');
                exit_1 = Convert.ToBoolean(message[59] - '0');
                exit_2 = Convert.ToBoolean(message[60] - '0');
                exit_3 = Convert.ToBoolean(message[61] - '0');
                exit_4 = Convert.ToBoolean(message[62] - '0');
                // A character other than 0, 1 or 2 leaves the default "Игнорировать" set by the
                // field initializer.
                if (message[63].ToString() == "0") action_reject = "Игнорировать";
                if (message[63].ToString() == "1") action_reject = "Стоп этот номер";
                if (message[63].ToString() == "2") action_reject = "Стоп все";
                // Index 64 holds the answer action with the same 0/1/2 codes. Because both actions
                // pass through their setters, only the three known texts can result.
                if (message[64].ToString() == "0") action_answer = "Игнорировать";
                if (message[64].ToString() == "1") action_answer = "Стоп этот номер";
                if (message[64].ToString() == "2") action_answer = "Стоп все";
                low_sig = Convert.ToBoolean(message[65] - '0');
                no_sig = Convert.ToBoolean(message[66] - '0');
                temp = Convert.ToBoolean(message[67] - '0');
                // Three digits at 68 to 70. byte.Parse throws for a value above 255.
                groups_no = byte.Parse(message.Substring(68, 3));
                power = Convert.ToBoolean(message[71] - '0');
                // The last index read is 72, so a reply shorter than 73 characters throws before
                // the object is complete.
                alarm_button = Convert.ToBoolean(message[72] - '0');
            }

            /// <summary>
            /// Creates request for owner
            /// </summary>
            /// <param name="Id"> owner id </param>
            /// <returns> command to request owner </returns>
            public static string RequestOwner(int Id)
            {
                // Uses the number as given, without adding 1. An Id of 100 or more needs three
                // digits and widens the request.
                String result = "GET0" + Id.ToString("00");
                return result;
            }
        }

        public class WiredZone
        {
            public static string Filter = "zone";
            public int Id;
            public byte prev_value;
            public bool on_guard;
            public bool call;
            public bool sms;
            public bool on_guard_monitor;
            public bool off_guard_monitor;
            public bool should_be_closed;
            /// <summary>
            /// An int, unlike the byte filter_time in ADCZone and SignalZone, so it can hold values
            /// wider than the three-digit field ToString writes.
            /// </summary>
            public int filter_time;
            /// <summary>
            /// Backing field for ok_value. It starts as "Замыкание", which ToString sends as code
            /// 1.
            /// </summary>
            private string OK_VALUE = "Замыкание";
            private string _filter_units = "msec*10";
            private int curr_filter_value;
            public bool ignore_time_is_on;
            public bool on_guard_delay_is_on;
            public byte alarm_delay_time;
            public bool alarm_on_change;
            public bool on_off_guard;
            private string _sms_text = "";
            private byte sms_len;
            /// <summary>
            /// Has no initializer. A parsed reply whose index 21 holds neither '0' nor '1' leaves
            /// it null.
            /// </summary>
            public string curr_state;
            public byte groups_no;
            public byte voice_msg;

            /// <summary>
            /// Setting "Пост-снят" also turns on alarm_on_change and on_off_guard, and "Изменение"
            /// turns on alarm_on_change. Other values never clear these flags.
            /// </summary>
            public string ok_value
            {
                get
                {
                    return OK_VALUE;
                }
                // Both checks below run on every assignment. Setting "Изменение" after "Пост-снят"
                // therefore leaves on_off_guard true, because nothing in the setter clears it.
                set
                {
                    // An empty value falls back to "Замыкание", so ok_value is never "".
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

            public string filter_units
            {
                get { return _filter_units; }
                set
                {
                    // An empty value falls back to "msec*10". Any other text, known or not, is
                    // stored unchanged.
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

            public string sms_text
            {
                get { return _sms_text; }
                set
                {
                    // The text is cut to 30 characters, the width the encoder is given in
                    // ToString. sms_len always follows the stored text.
                    if (value.Length > 30)
                    {
                        _sms_text = value.Substring(0, 30);
                    }
                    else
                    {
                        _sms_text = value;
                    }
                    sms_len = (byte)_sms_text.Length;
                }
            }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="id"> настраиваемая зона (от 0 до 3)</param>
            public WiredZone(int id)
            {
                // Zone index 0 to 3, kept zero-based. ToString adds 1 and writes the result as one
                // digit.
                Id = id;
                // Runs before alarm_on_change and on_off_guard are set further down. "Замыкание"
                // sets neither flag, and the explicit false values below would override them even
                // if it did.
                ok_value = "Замыкание";
                prev_value = 0;
                on_guard = false;
                sms = true;
                call = true;
                off_guard_monitor = false;
                on_guard_monitor = true;
                should_be_closed = true;
                // Means 30 in "msec*10" units, the unit set on the next line, which ToString
                // writes as code 0.
                filter_time = 30;
                filter_units = "msec*10";
                curr_filter_value = 0;
                ignore_time_is_on = true;
                on_guard_delay_is_on = false;
                alarm_delay_time = 0;
                alarm_on_change = false;
                on_off_guard = false;
                // The setter also resets sms_len to 0, so the next line only repeats that.
                sms_text = "";
                sms_len = 0;
                // The default state text. The parsing constructor chooses between this and
                // "Открыт".
                curr_state = "Закрыт";
                groups_no = 0;
                voice_msg = 0;
            }

            /// <summary>
            /// Creates command to set zone 
            /// </summary>
            /// <returns>  Command which contains zone's parameters  </returns>
            public override String ToString()
            {
                // The id is written with a single digit, so Ids above 8 would widen the command
                // and shift every field after it.
                String result = "SET1" + (Id + 1).ToString("0");
                result += on_guard == true ? "1" : "0";
                string str = "";
                str = ok_value;
                // An empty ok_value is written as "1", the same code as "Замыкание". Any text that
                // is not one of the four known values adds no character and shifts the layout.
                if (str == "")
                {
                    result += "1";
                }
                // Codes are "Замыкание" 1, "Размыкание" 0, "Изменение" 2 and "Пост-снят" 3. The
                // parser maps the same table back from index 6.
                if (str == "Замыкание") result += "1";
                if (str == "Размыкание") result += "0";
                if (str == "Изменение") result += "2";
                if (str == "Пост-снят") result += "3";
                // The five flags take indexes 7 to 11 and the filter time 12 to 14. These are the
                // same positions the parser reads.
                result += call == true ? "1" : "0";
                result += sms == true ? "1" : "0";
                result += on_guard_monitor == true ? "1" : "0";
                result += off_guard_monitor == true ? "1" : "0";
                result += should_be_closed == true ? "1" : "0";
                // filter_time must stay between 0 and 999 to fit its three digits. A larger value
                // widens the field.
                result += filter_time.ToString("000");
                str = filter_units;
                // Units: msec*10 gives 0, "сек" gives 1 and "мин" gives 2. Any other text writes
                // nothing and shifts the later fields.
                if (str == "" || str == "msec*10")
                {
                    result += "0";
                }
                if (str == "сек") result += "1";
                if (str == "мин") result += "2";
                result += on_guard_delay_is_on == true ? "1" : "0";
                result += alarm_delay_time.ToString("000");
                // ignore_time_is_on lands at index 20, as in the parser. A reply then carries
                // curr_state at 21, so its groups, voice and text fields sit one place later there
                // than in this command.
                result += ignore_time_is_on == true ? "1" : "0";
                result += groups_no.ToString("000");
                result += voice_msg.ToString("000");
                // The encoder gets a 30-character limit, the same limit the sms_text setter
                // applies.
                var txt = TextProcessing.EncodeSMSText(sms_text, 30, true);
                // The length written is the one the encoder reports, not sms_len.
                result += txt.Length.ToString("00");
                result += txt.ConvertedText;
                return result;
            }

            /// <summary>
            /// Constructor. Parses Command to set zone
            /// </summary>
            /// <param name="message"> Command which contains zone's parameters  </param>
            public WiredZone(String message)
            {
                // The id is read from index 4, where ToString wrote the 1-based id. The parsed
                // reply therefore has a layout of its own, with curr_state at 21, which ToString
                // never writes.
                Id = int.Parse(message[4].ToString());
                // The flags at 5 and at 7 to 11 use the one-character rule: any character other
                // than '0' counts as true.
                on_guard = Convert.ToBoolean(message[5] - '0');
                // Only the four codes are mapped, and any other character leaves ok_value at its
                // initial "Замыкание". Through the setter, "Пост-снят" and "Изменение" also turn
                // on alarm_on_change, and "Пост-снят" turns on on_off_guard, since neither flag is
                // read from the reply.
                if (message[6].ToString() == "1") ok_value = "Замыкание";
                if (message[6].ToString() == "0") ok_value = "Размыкание";
                if (message[6].ToString() == "2") ok_value = "Изменение";
                if (message[6].ToString() == "3") ok_value = "Пост-снят";
                call = Convert.ToBoolean(message[7] - '0');
                sms = Convert.ToBoolean(message[8] - '0');
                on_guard_monitor = Convert.ToBoolean(message[9] - '0');
                off_guard_monitor = Convert.ToBoolean(message[10] - '0');
                should_be_closed = Convert.ToBoolean(message[11] - '0');
                // Three digits at 12 to 14. int.Parse accepts any value up to 999 here.
                filter_time = int.Parse(message.Substring(12, 3));
                // A unit character other than 0, 1 or 2 keeps the "msec*10" initializer.
                if (message[15].ToString() == "0") filter_units = "msec*10";
                if (message[15].ToString() == "1") filter_units = "сек";
                if (message[15].ToString() == "2") filter_units = "мин";
                on_guard_delay_is_on = Convert.ToBoolean(message[16] - '0');
                // Three digits read as a byte, so a value above 255 throws.
                alarm_delay_time = byte.Parse(message.Substring(17, 3));
                ignore_time_is_on = Convert.ToBoolean(message[20] - '0');
                if (message[21].ToString() == "0") curr_state = "Закрыт";
                if (message[21].ToString() == "1") curr_state = "Открыт";
                groups_no = byte.Parse(message.Substring(22, 3));
                voice_msg = byte.Parse(message.Substring(25, 3));
                // Clears the text, which also zeroes sms_len through the setter, before the length
                // is read from the reply.
                sms_text = "";
                // The text block is 60 characters, twice the 30-character limit, and is decoded
                // using the length sent just before it.
                sms_len = byte.Parse(message.Substring(28, 2));
                // The setter then runs on the decoded text and replaces sms_len with that text's
                // own length, cut to 30. The reply must be at least 90 characters for this
                // Substring to succeed.
                sms_text = TextProcessing.DecodeSMSText(message.Substring(30, 60), sms_len);
            }

            /// <summary>
            /// Creates command to request zone's parameters
            /// </summary>
            /// <param name="Id"> zone id (from 0 to 3) </param>
            /// <returns> command to request zone </returns>
            public static string RequestZone(int Id)
            {
                // Uses the number as given. A number of 10 or more takes two digits and lengthens
                // the request.
                String result = "GET1" + Id.ToString("0");
                return result;
            }
        }

        /// <summary>
        ///  Протокол общения конфигуратора с устройством
        /// </summary>
        public class RadioZone
        {
            public static string Filter = "w_zone";
            public int Id;
            /// <summary>
            /// Kept in step with _sms_text by the setter. The parsing constructor overwrites it
            /// with the reply's length before decoding the text.
            /// </summary>
            private byte sms_len;
            public bool on_guard;
            public bool call;
            public bool sms;
            public bool off_guard_monitor;
            public bool on_guard_monitor;
            public byte alarm_delay_time;
            public bool on_guard_delay_is_on;
            public bool ignore_time_is_on;
            private string _sms_text = "";
            public byte groups_no;
            /// <summary>
            /// Holds one of the twelve 4-bit values from the SetCode table. It is stored as a byte
            /// and sent as two decimal digits.
            /// </summary>
            private byte code;
            public byte voice_msg;

            /// <summary>
            /// Applies the same 30-character limit and sms_len update as the other zone classes.
            /// </summary>
            public string sms_text
            {
                get { return _sms_text; }
                set
                {
                    if (value.Length > 30)
                    {
                        _sms_text = value.Substring(0, 30);
                    }
                    else
                    {
                        _sms_text = value;
                    }
                    sms_len = (byte)_sms_text.Length;
                }
            }

            /// <summary>
            /// Return Code String (4 symbols of '0' and '1')
            /// </summary>
            public string GetCodeString()
            {
                // Maps the 4-bit code to the string of its bits in reverse order, so 0xc (binary
                // 1100) gives "0011". Codes that SetCode never produces, such as 1, throw.
                string result = "";
                // Every case here is one of SetCode's twelve values. A code parsed from a reply
                // can be any number from 0 to 99, so it may reach the default branch and throw.
                switch (code)
                {
                    case 0x0: result = "0000"; break; // 0 0 0 0
                    case 0xc: result = "0011"; break; // 0 0 1 1
                    case 0xa: result = "0101"; break; // 0 1 0 1
                    case 0x6: result = "0110"; break; // 0 1 1 0
                    case 0xe: result = "0111"; break; // 0 1 1 1
                    case 0x9: result = "1001"; break; // 1 0 0 1
                    case 0x5: result = "1010"; break; // 1 0 1 0
                    case 0xd: result = "1011"; break; // 1 0 1 1
                    case 0x3: result = "1100"; break; // 1 1 0 0
                    case 0xb: result = "1101"; break; // 1 1 0 1
                    case 0x7: result = "1110"; break; // 1 1 1 0
                    case 0xf: result = "1111"; break; // 1 1 1 1
                    default: throw new Exception("Wrong code");
                }
                return result;
            }

            /// <summary>
            /// Gives each zone index 0 to 11 a fixed 4-bit code. Any other index throws.
            /// </summary>
            public void SetCode(int zone_id)
            {
                // Assigns only code. Id and every other field are left as they are.
                switch (zone_id)
                {
                    case 0: code = 0x0; break;
                    case 1: code = 0xc; break;
                    case 2: code = 0xa; break;
                    case 3: code = 0x6; break;
                    case 4: code = 0xe; break;
                    case 5: code = 0x9; break;
                    case 6: code = 0x5; break;
                    case 7: code = 0xd; break;
                    case 8: code = 0x3; break;
                    case 9: code = 0xb; break;
                    case 10: code = 0x7; break;
                    case 11: code = 0xf; break;
                    default: throw new Exception("Wrong ID for RadioZone");
                }
            }

            public RadioZone(int id)
            {
                // Starts with on_guard and off_guard_monitor clear, with call, SMS,
                // on_guard_monitor and ignore_time_is_on set, and with no alarm delay. Radio zones
                // have no filter or ok settings.
                Id = id;
                on_guard = false;
                sms = true;
                call = true;
                off_guard_monitor = false;
                on_guard_monitor = true;
                ignore_time_is_on = true;
                on_guard_delay_is_on = false;
                alarm_delay_time = 0;
                sms_text = "";
                sms_len = 0;
                groups_no = 0;
                voice_msg = 0;
                // The same table as SetCode. The two must be kept identical.
                switch (id)
                {
                    case 0: code = 0x0; break;
                    case 1: code = 0xc; break;
                    case 2: code = 0xa; break;
                    case 3: code = 0x6; break;
                    case 4: code = 0xe; break;
                    case 5: code = 0x9; break;
                    case 6: code = 0x5; break;
                    case 7: code = 0xd; break;
                    case 8: code = 0x3; break;
                    case 9: code = 0xb; break;
                    case 10: code = 0x7; break;
                    case 11: code = 0xf; break;
                    default: throw new Exception("Wrong ID for RadioZone");
                }
            }

            public override string ToString()
            {
                // A two-digit number, so Id 0 becomes "SETw01" and Id 11 becomes "SETw12".
                string buffer = "SETw" + (Id + 1).ToString("00");
                buffer += on_guard == true ? "1" : "0";
                buffer += call == true ? "1" : "0";
                buffer += sms == true ? "1" : "0";
                buffer += on_guard_monitor == true ? "1" : "0";
                buffer += off_guard_monitor == true ? "1" : "0";
                // Positions are on_guard 6, call 7, sms 8, the monitors 9 and 10, delay 11 to 13,
                // delay flag 14, ignore 15, groups 16 to 18, code 19 to 20, voice 21 to 23, text
                // length 24 to 25 and text from 26.
                buffer += alarm_delay_time.ToString("000");
                buffer += on_guard_delay_is_on == true ? "1" : "0";
                buffer += ignore_time_is_on == true ? "1" : "0";
                buffer += groups_no.ToString("000");
                // The code is written as a two-digit decimal number, so 0xc becomes "12", not a
                // hex pair.
                buffer += code.ToString("00");
                buffer += voice_msg.ToString("000");
                var txt = TextProcessing.EncodeSMSText(sms_text, 30, true);
                buffer += txt.Length.ToString("00");
                buffer += txt.ConvertedText;
                return buffer;
            }

            public RadioZone(string message)
            {
                // In the reply the text block comes first, at index 8, and the flags follow at 70.
                // This order differs from the order ToString writes.
                Id = int.Parse(message.Substring(6, 2));
                sms_text = "";
                sms_len = byte.Parse(message.Substring(8, 2));
                // The text block spans indexes 10 to 69, twice the 30-character limit.
                sms_text = TextProcessing.DecodeSMSText(message.Substring(10, 60), sms_len);
                on_guard = Convert.ToBoolean(message[70] - '0');
                call = Convert.ToBoolean(message[71] - '0');
                sms = Convert.ToBoolean(message[72] - '0');
                // off_guard_monitor is read before on_guard_monitor here, the reverse of the order
                // ToString writes them.
                off_guard_monitor = Convert.ToBoolean(message[73] - '0');
                on_guard_monitor = Convert.ToBoolean(message[74] - '0');
                alarm_delay_time = byte.Parse(message.Substring(75, 3));
                on_guard_delay_is_on = Convert.ToBoolean(message[78] - '0');
                ignore_time_is_on = Convert.ToBoolean(message[79] - '0');
                groups_no = byte.Parse(message.Substring(80, 3));
                // Read as a decimal number. "12" gives 0xc, which GetCodeString turns into "0011",
                // while "01" gives 1, which has no entry there.
                code = byte.Parse(message.Substring(83, 2));
                // voice_msg ends at index 87, so the reply must be at least 88 characters long.
                voice_msg = byte.Parse(message.Substring(85, 3));
            }

            public static string RequestZone(int Id)
            {
                // Two digits as in ToString, but the number is used as given, without adding 1.
                String result = "GETw" + Id.ToString("00");
                return result;
            }
        }

        public class ADCZone
        {
            public static string Filter = "ADC";
            public int Id;
            public bool on_guard;
            public bool sms;
            public bool call;
            public bool off_guard_monitor;
            public bool on_guard_monitor;
            public bool should_be_closed;
            /// <summary>
            /// A byte, so the three-digit filter field can hold at most 255.
            /// </summary>
            public byte filter_time;
            public bool ignore_time_is_on;
            public bool on_guard_delay_is_on;
            public byte alarm_delay_time;
            private string _sms_text = "";
            private byte sms_len;
            public byte groups_no;
            public byte voice_msg;
            /// <summary>
            /// A measured value read from a reply at 22 to 24 and scaled like the threshold.
            /// ToString never writes it.
            /// </summary>
            public float curr_voltage;
            /// <summary>
            /// Set only by the parsing constructor, and only for Id 0 or 1. Otherwise it stays
            /// null.
            /// </summary>
            public string adc_number;
            private string FILTER_UNITS = "msec*10";
            /// <summary>
            /// Starts at 0, but both constructors assign through the property, so the 0 to 16 clamp
            /// always applies.
            /// </summary>
            private float TRESHOLD = 0;
            /// <summary>
            /// The scale between a three-digit raw field and the float threshold. One raw step is
            /// about 0.0665, so 16.0 is about 240.8 steps.
            /// </summary>
            private static double VoltageKoefficient = 0.06645751633986928;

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

            public float treshold
            {
                get { return TRESHOLD; }
                set
                {
                    // The threshold is clamped to 0 to 16 volts.
                    if (value > 16.0f)
                    {
                        TRESHOLD = 16.0f;
                    }
                    else if (value < 0.0f)
                    {
                        TRESHOLD = 0.0f;
                    }
                    else
                    {
                        TRESHOLD = value;
                    }
                }
            }

            public string sms_text
            {
                get { return _sms_text; }
                set
                {
                    if (value.Length > 30)
                    {
                        _sms_text = value.Substring(0, 30);
                    }
                    else
                    {
                        _sms_text = value;
                    }
                    sms_len = (byte)_sms_text.Length;
                }
            }

            /// <summary>
            /// Unlike a wired zone, the units default to "сек", and the threshold depends on the
            /// id.
            /// </summary>
            public ADCZone(int id)
            {
                Id = id;
                on_guard = false;
                sms = true;
                call = true;
                off_guard_monitor = false;
                on_guard_monitor = true;
                should_be_closed = true;
                filter_time = 30;
                filter_units = "сек";
                ignore_time_is_on = true;
                on_guard_delay_is_on = false;
                alarm_delay_time = 0;
                switch (id)
                {
                    case 0: treshold = 3.0f; break;
                    case 1: treshold = 4.0f; break;
                    // Only ids 0 and 1 have their own default threshold. Any other id gets 11.11.
                    default: treshold = (float)11.11; break;
                }
                sms_text = "";
                sms_len = 0;
                groups_no = 0;
                voice_msg = 0;
                curr_voltage = 0;
            }

            public override string ToString()
            {
                // A one-digit number. Positions are on_guard 5, call 6, sms 7, monitors 8 and 9,
                // should_be_closed 10, filter time 11 to 13, unit 14, delay flag 15, delay 16 to
                // 18, ignore 19, threshold 20 to 22, groups 23 to 25, voice 26 to 28.
                string result = "SET2" + (Id + 1).ToString("0");
                string str = "";
                result += on_guard == true ? "1" : "0";
                result += call == true ? "1" : "0";
                result += sms == true ? "1" : "0";
                result += on_guard_monitor == true ? "1" : "0";
                result += off_guard_monitor == true ? "1" : "0";
                result += should_be_closed == true ? "1" : "0";
                result += filter_time.ToString("000");
                str = filter_units;
                // The same unit codes as WiredZone: "" and "msec*10" give 0, "сек" 1 and "мин" 2.
                if (str == "" || str == "msec*10")
                {
                    result += "0";
                }
                if (str == "сек") result += "1";
                if (str == "мин") result += "2";
                result += on_guard_delay_is_on == true ? "1" : "0";
                result += alarm_delay_time.ToString("000");
                result += ignore_time_is_on == true ? "1" : "0";
                // Volts are turned into raw counts. 3.0 / 0.06645751633986928 ≈ 45.1, and the
                // "000" format rounds this to "045".
                float tr = (float)(treshold / VoltageKoefficient);
                // The largest allowed threshold, 16.0, gives about 240.8 and is written "241", so
                // the clamp keeps this field within three digits.
                result += tr.ToString("000");
                result += groups_no.ToString("000");
                result += voice_msg.ToString("000");
                var txt = TextProcessing.EncodeSMSText(sms_text, 30, true);
                result += txt.Length.ToString("00");
                result += txt.ConvertedText;
                return result;
            }

            public ADCZone(string message)
            {
                // The id comes from the single digit at index 3. adc_number is set only for ids 0
                // and 1.
                Id = int.Parse(message.Substring(3, 1));
                if (Id == 0) adc_number = "1.1";
                if (Id == 1) adc_number = "1.2";
                // Flags are read from index 4, in the same order ToString writes them from index
                // 5.
                on_guard = Convert.ToBoolean(message[4] - '0');
                call = Convert.ToBoolean(message[5] - '0');
                sms = Convert.ToBoolean(message[6] - '0');
                on_guard_monitor = Convert.ToBoolean(message[7] - '0');
                off_guard_monitor = Convert.ToBoolean(message[8] - '0');
                should_be_closed = Convert.ToBoolean(message[9] - '0');
                filter_time = byte.Parse(message.Substring(10, 3));
                // An unknown unit character keeps the "msec*10" initializer.
                if (message[13].ToString() == "1") filter_units = "сек";
                if (message[13].ToString() == "2") filter_units = "мин";
                if (message[13].ToString() == "0") filter_units = "msec*10";
                on_guard_delay_is_on = Convert.ToBoolean(message[14] - '0');
                alarm_delay_time = byte.Parse(message.Substring(15, 3));
                ignore_time_is_on = Convert.ToBoolean(message[18] - '0');
                // Raw counts are turned back into volts. 45 × 0.06645751633986928 ≈ 2.99, so a
                // value written as 3.0 comes back slightly lower.
                treshold = (float)(int.Parse(message.Substring(19, 3)) * VoltageKoefficient);
                // Not clamped. The largest three-digit value, 999, gives about 66.4.
                curr_voltage = (float)(int.Parse(message.Substring(22, 3)) * VoltageKoefficient);
                groups_no = byte.Parse(message.Substring(25, 3));
                voice_msg = byte.Parse(message.Substring(28, 3));
                sms_len = byte.Parse(message.Substring(31, 2));
                // The text block spans 33 to 92, so the reply must be at least 93 characters long.
                sms_text = TextProcessing.DecodeSMSText(message.Substring(33, 60), sms_len);
            }

            public static string RequestADCZone(int Id)
            {
                // One digit, with the number used as given, so GetAllReadCommands sends "GET21"
                // and "GET22".
                string result = "GET2" + Id.ToString("0");
                return result;
            }

            /// <summary>
            /// An empty text gets a default label for ids 0 and 1. For any other id an empty text
            /// leaves sms_text unchanged.
            /// </summary>
            public void SetADCText(string newText, int id)
            {
                // The label is chosen by the id argument, not the Id field. A null text does not
                // equal "", so it goes to the setter, which throws when it reads the Length.
                if (newText == "")
                {
                    if (id == 0)
                    {
                        sms_text = "текст 1";
                    }
                    if (id == 1)
                    {
                        sms_text = "текст 2";
                    }
                }
                else
                {
                    sms_text = newText;
                }
            }
        }

        public class SignalZone
        {
            public static string Filter = "sigs";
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
            public byte curr_signal;
            /// <summary>
            /// Starts at 0, but both constructors assign through the property, so a constructed
            /// object always holds a value from 50 to 113.
            /// </summary>
            private byte TRESHOLD = 0;
            private string _filter_units = "сек";

            public byte treshold
            {
                get { return TRESHOLD; }
                set
                {
                    // The threshold is clamped to the range 50 to 113.
                    if (value < 50)
                    {
                        TRESHOLD = 50;
                    }
                    else if (value > 113)
                    {
                        TRESHOLD = 113;
                    }
                    else
                    {
                        TRESHOLD = value;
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

            public SignalZone(int id)
            {
                Id = id;
                on_guard = false;
                // Default thresholds are 97 for id 0, 102 for id 1 and 113, the upper limit, for
                // any other id.
                switch (id)
                {
                    case 0: treshold = 97; break;
                    case 1: treshold = 102; break;
                    default: treshold = 113; break;
                }
                call = true;
                sms = true;
                on_guard_monitor = true;
                off_guard_monitor = false;
                should_be_closed = false;
                filter_time = 30;
                filter_units = "сек";
                ignore_time_is_on = true;
                groups_no = 0;
                voice_msg = 0;
            }

            public override string ToString()
            {
                // Positions are on_guard 5, threshold 6 to 8, five flags 9 to 13, filter time 14
                // to 16, unit 17 and ignore flag 18. These are also the parser's offsets.
                string result = "SETs" + (Id + 1).ToString("0");
                result += on_guard == true ? "1" : "0";
                // The threshold is written as stored. The parser reads it back as 113 - 2·raw, so
                // the two sides use different units.
                result += treshold.ToString("000");
                result += call == true ? "1" : "0";
                result += sms == true ? "1" : "0";
                result += on_guard_monitor == true ? "1" : "0";
                result += off_guard_monitor == true ? "1" : "0";
                result += should_be_closed == true ? "1" : "0";
                result += filter_time.ToString("000");
                // Only "мин" gives 2. Every other unit, including msec*10, is written as 1.
                result += filter_units == "мин" ? 2 : 1;
                result += ignore_time_is_on == true ? "1" : "0";
                // A reply carries curr_signal at 19 to 21, so its groups and voice fields start at
                // 22. This command writes them from 19.
                result += groups_no.ToString("000");
                result += voice_msg.ToString("000");
                return result;
            }

            public SignalZone(string message)
            {
                Id = int.Parse(message.Substring(4, 1));
                on_guard = Convert.ToBoolean(message[5] - '0');
                // The raw value r becomes 113 - 2r. For example r = 8 gives 97. Once r exceeds 56
                // the result wraps as a byte, and the setter then clamps it.
                treshold = (byte)(113 - (byte.Parse(message.Substring(6, 3)) * 2));
                call = Convert.ToBoolean(message[9] - '0');
                sms = Convert.ToBoolean(message[10] - '0');
                on_guard_monitor = Convert.ToBoolean(message[11] - '0');
                off_guard_monitor = Convert.ToBoolean(message[12] - '0');
                should_be_closed = Convert.ToBoolean(message[13] - '0');
                filter_time = byte.Parse(message.Substring(14, 3));
                // Only '2' gives minutes. Every other character, including '0', gives seconds.
                if (message[17] == '2')
                {
                    filter_units = "мин";
                }
                else
                {
                    filter_units = "сек";
                }
                ignore_time_is_on = Convert.ToBoolean(message[18] - '0');
                // curr_signal uses the same 113 - 2r rule but is not clamped.
                curr_signal = (byte)(113 - (byte.Parse(message.Substring(19, 3)) * 2));
                groups_no = byte.Parse(message.Substring(22, 3));
                // The last field ends at index 27, so the reply must be at least 28 characters
                // long.
                voice_msg = byte.Parse(message.Substring(25, 3));
            }

            public static string RequestSignalZone(int Id)
            {
                string result = "GETs" + Id.ToString("0");
                return result;
            }
        }

        public class TempZone
        {
            public static string Filter = "temps";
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
            private short TRESHOLD = 0;
            /// <summary>
            /// A second threshold with the same clamp and packing. It is sent last in the command
            /// and read last from a reply.
            /// </summary>
            private short TRESHOLD_ACT = 0;
            private string _filter_units = "сек";

            public short treshold
            {
                get { return TRESHOLD; }
                set
                {
                    // The threshold is clamped to -127 to 127, the range packTempValue can hold in
                    // 7 bits plus a sign.
                    if (value < -127)
                    {
                        TRESHOLD = -127;
                    }
                    else if (value > 127)
                    {
                        TRESHOLD = 127;
                    }
                    else
                    {
                        TRESHOLD = value;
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
                    else if (value > 127)
                    {
                        TRESHOLD_ACT = 127;
                    }
                    else
                    {
                        TRESHOLD_ACT = value;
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

            /// <summary>
            /// Filled only from a reply, at 20 to 22, through the same sign-and-magnitude unpacking
            /// as the thresholds.
            /// </summary>
            public short curr_temp = 0;

            public TempZone(int id)
            {
                // Fields set before the switch are assigned for every id. An id other than 0 or 1
                // still throws, so no object is returned for it.
                Id = id;
                on_guard = false;
                sms = true;
                call = true;
                off_guard_monitor = false;
                on_guard_monitor = true;
                // Means 10 in "сек" units, the unit ToString encodes as 1.
                filter_time = 10;
                filter_units = "сек";
                should_be_closed = false;
                switch (id)
                {
                    case 0:
                        {
                            treshold = -5;
                            treshold_act = -3;
                        }
                        break;
                    case 1:
                        {
                            treshold = 25;
                            treshold_act = 23;
                        }
                        break;
                    // Only ids 0 and 1 have defaults. Any other id throws.
                    default: throw new Exception("Zone ID out of range");

                }
                ignore_time_is_on = true;
                groups_no = 0;
                voice_msg = 0;
            }

            /// <summary>
            /// Sign and magnitude in one byte: bit 0x80 is the sign and the low 7 bits the
            /// magnitude. For example -5 gives 0x85 = 133, and 25 stays 25.
            /// </summary>
            byte packTempValue(short unpackedValue)
            {
                byte packedValue = 0;
                // Negative input sets the sign bit and is negated. -127, the clamp limit, becomes
                // 0x80 | 127 = 255, which still fits the three-digit field.
                if (unpackedValue < 0)
                {
                    packedValue = 0x80;
                    unpackedValue *= -1;
                }
                // The mask keeps 7 bits. Because the setters clamp to 127, no larger magnitude
                // reaches this line from treshold or treshold_act.
                packedValue |= (byte)(unpackedValue & 0x7f);
                return packedValue;
            }

            public override string ToString()
            {
                // Positions are on_guard 5, packed threshold 6 to 8, five flags 9 to 13, filter
                // time 14 to 16, unit 17, ignore 18, groups 19 to 21, voice 22 to 24 and act
                // threshold 25 to 27, 28 characters in all.
                string result = "SETt" + (Id + 1).ToString("0");
                result += on_guard == true ? "1" : "0";

                // The packed byte is written in decimal, so -5 goes out as "133" and 25 as "025".
                result += packTempValue(treshold).ToString("000");
                result += call == true ? "1" : "0";
                result += sms == true ? "1" : "0";
                result += on_guard_monitor == true ? "1" : "0";
                result += off_guard_monitor == true ? "1" : "0";
                result += should_be_closed == true ? "1" : "0";
                result += filter_time.ToString("000");
                // Only "сек" gives 1. Every other unit gives 0, which the parser reads back as
                // "мин".
                result += filter_units == "сек" ? "1" : "0";
                result += ignore_time_is_on == true ? "1" : "0";
                result += groups_no.ToString("000");
                result += voice_msg.ToString("000");
                // The act threshold is written last, after voice_msg.
                result += packTempValue(treshold_act).ToString("000");

                return result;
            }

            /// <summary>
            /// Reverse of packTempValue: 133 gives -5. A value of 0x80 gives 0.
            /// </summary>
            short unpackTempValue(byte packedValue)
            {
                short unpackedValue;
                // Bit 0x80 gives the sign, so 255 unpacks to -127 and 25 stays 25.
                if ((packedValue & 0x80)== 0x80)
                {
                    unpackedValue = (short)(packedValue & 0x7F);
                    unpackedValue*=-1;
                }
                else
                {
                    unpackedValue = (short)(packedValue & 0x7F);
                }        
                return unpackedValue;
            }

            public TempZone(string message)
            {
                // The id is read from index 5, while ToString writes it at index 4, so the reply
                // carries one more character before the id.
                Id = int.Parse(message.Substring(5, 1));
                on_guard = Convert.ToBoolean(message[6] - '0');
                // Three digits at 7 to 9. byte.Parse throws for a value above 255.
                byte treshValue = byte.Parse(message.Substring(7, 3));
                treshold = unpackTempValue(treshValue);
                call = Convert.ToBoolean(message[10] - '0');
                sms = Convert.ToBoolean(message[11] - '0');
                on_guard_monitor = Convert.ToBoolean(message[12] - '0');
                off_guard_monitor = Convert.ToBoolean(message[13] - '0');
                should_be_closed = Convert.ToBoolean(message[14] - '0');
                filter_time = byte.Parse(message.Substring(15, 3));
                // Only '1' gives seconds. Every other character gives "мин".
                if (message[18] == '1')
                {
                    filter_units = "сек";
                }
                else
                {
                    filter_units = "мин";
                }
                ignore_time_is_on = Convert.ToBoolean(message[19] - '0');
                treshValue = byte.Parse(message.Substring(20, 3));
                curr_temp = unpackTempValue(treshValue);
                groups_no = byte.Parse(message.Substring(23, 3));
                voice_msg = byte.Parse(message.Substring(26, 3));
                // The act threshold sits at 29 to 31, so the reply must be at least 32 characters
                // long.
                treshValue = byte.Parse(message.Substring(29,3));
                treshold_act = unpackTempValue(treshValue);
            }

            public static string RequestTempZone(int Id)
            {
                string result = "GETt" + Id.ToString("0");
                return result;
            }
        }

        public class Exit
        {
            public static string Filter = "Exit";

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
            /// <summary>
            /// Defaults to 30 and is written and read as three digits.
            /// </summary>
            public byte dlitelnost_impulsa;
            public bool reley_is_on;
            /// <summary>
            /// Only the four listed kinds are kept. Anything else falls back to "Импульс".
            /// </summary>
            public string exit_type
            {
                get { return EXIT_TIPE; }
                set
                {
                    switch (value)
                    {
                        case "Импульс":
                            {
                                EXIT_TIPE = value;
                            }
                            break;
                        case "Светодиод":
                            {
                                EXIT_TIPE = value;
                            }
                            break;
                        case "Триггер":
                            {
                                EXIT_TIPE = value;
                            }
                            break;
                        case "Включен":
                            {
                                EXIT_TIPE = value;
                            }
                            break;
                        default:
                            {
                                EXIT_TIPE = "Импульс";
                            }
                            break;
                    }
                }
            }
            /// <summary>
            /// The backing field is declared after its property, which C# allows. It starts as
            /// "Импульс".
            /// </summary>
            String EXIT_TIPE = "Импульс";

            /// <summary>
            /// All four wired-zone flags and all twelve radio-zone flags start true, and every
            /// event flag false. The type starts as "Импульс" and the duration as 30.
            /// </summary>
            public Exit(int id)
            {
                Id = id;
                groups_no = 0;
                invert = false;
                zone_1 = true;
                zone_2 = true;
                zone_3 = true;
                zone_4 = true;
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
            }

            public Exit(String message)
            {
                // Positions are id 4, groups 5 to 7, invert 8, wired zones 9 to 12, radio zones 13
                // to 24 and event flags 25 to 38.
                Id = int.Parse(message.Substring(4, 1));
                groups_no = byte.Parse(message.Substring(5, 3));
                invert = Convert.ToBoolean(message[8] - '0');
                zone_1 = Convert.ToBoolean(message[9] - '0');
                zone_2 = Convert.ToBoolean(message[10] - '0');
                zone_3 = Convert.ToBoolean(message[11] - '0');
                zone_4 = Convert.ToBoolean(message[12] - '0');
                w_zone_1 = Convert.ToBoolean(message[13] - '0');
                w_zone_2 = Convert.ToBoolean(message[14] - '0');
                w_zone_3 = Convert.ToBoolean(message[15] - '0');
                w_zone_4 = Convert.ToBoolean(message[16] - '0');
                w_zone_5 = Convert.ToBoolean(message[17] - '0');
                w_zone_6 = Convert.ToBoolean(message[18] - '0');
                w_zone_7 = Convert.ToBoolean(message[19] - '0');
                w_zone_8 = Convert.ToBoolean(message[20] - '0');
                w_zone_9 = Convert.ToBoolean(message[21] - '0');
                w_zone_10 = Convert.ToBoolean(message[22] - '0');
                w_zone_11 = Convert.ToBoolean(message[23] - '0');
                w_zone_12 = Convert.ToBoolean(message[24] - '0');
                ext_ADC_LOW = Convert.ToBoolean(message[25] - '0');
                ext_ADC_HIGH = Convert.ToBoolean(message[26] - '0');
                low_sig = Convert.ToBoolean(message[27] - '0');
                no_sig = Convert.ToBoolean(message[28] - '0');
                low_temp = Convert.ToBoolean(message[29] - '0');
                high_temp = Convert.ToBoolean(message[30] - '0');
                power_off = Convert.ToBoolean(message[31] - '0');
                power_on = Convert.ToBoolean(message[32] - '0');
                bat_low = Convert.ToBoolean(message[33] - '0');
                bat_off = Convert.ToBoolean(message[34] - '0');
                on_alarm = Convert.ToBoolean(message[35] - '0');
                off_alarm = Convert.ToBoolean(message[36] - '0');
                alarm_button = Convert.ToBoolean(message[37] - '0');
                confirm = Convert.ToBoolean(message[38] - '0');
                // Only 0, 1 and 2 are recognised. Any other character leaves the type unchanged.
                if (message[39] == '0') exit_type = "Импульс";
                if (message[39] == '1') exit_type = "Триггер";
                if (message[39] == '2') exit_type = "Включен";
                // Three digits at 40 to 42. The relay flag at 43 is the last character read, so
                // the reply needs at least 44 characters.
                dlitelnost_impulsa = byte.Parse(message.Substring(40, 3));
                reley_is_on = Convert.ToBoolean(message[43] - '0');
            }

            public override string ToString()
            {
                string result = "SET3" + (Id + 1).ToString("0");
                // The three group digits go to 5 to 7 and invert to 8, the same offsets the parser
                // uses.
                result += groups_no.ToString("000");
                result += invert == true ? "1" : "0";
                // Radio zone flags are written before wired zone flags, while the parser reads
                // wired zones first at 9 to 12. The two orders are not the same.
                result += w_zone_1 == true ? "1" : "0";
                result += w_zone_2 == true ? "1" : "0";
                result += w_zone_3 == true ? "1" : "0";
                result += w_zone_4 == true ? "1" : "0";
                result += w_zone_5 == true ? "1" : "0";
                result += w_zone_6 == true ? "1" : "0";
                result += w_zone_7 == true ? "1" : "0";
                result += w_zone_8 == true ? "1" : "0";
                result += w_zone_9 == true ? "1" : "0";
                result += w_zone_10 == true ? "1" : "0";
                result += w_zone_11 == true ? "1" : "0";
                result += w_zone_12 == true ? "1" : "0";
                result += zone_1 == true ? "1" : "0";
                result += zone_2 == true ? "1" : "0";
                result += zone_3 == true ? "1" : "0";
                result += zone_4 == true ? "1" : "0";
                // From here on the positions agree with the parser again: ext_ADC_LOW 25, confirm
                // 38, type 39, duration 40 to 42 and relay 43, 44 characters in all.
                result += ext_ADC_LOW == true ? "1" : "0";
                result += ext_ADC_HIGH == true ? "1" : "0";
                result += low_sig == true ? "1" : "0";
                result += no_sig == true ? "1" : "0";
                result += low_temp == true ? "1" : "0";
                result += high_temp == true ? "1" : "0";
                result += power_off == true ? "1" : "0";
                result += power_on == true ? "1" : "0";
                result += bat_low == true ? "1" : "0";
                result += bat_off == true ? "1" : "0";
                result += on_alarm == true ? "1" : "0";
                result += off_alarm == true ? "1" : "0";
                result += alarm_button == true ? "1" : "0";
                result += confirm == true ? "1" : "0";
                // "Светодиод" and "Включен" both fall into the last branch and are sent as 2.
                if (exit_type == "Импульс")
                {
                    result += "0";
                }
                else if (exit_type == "Триггер")
                {
                    result += "1";
                }
                else
                {
                    result += "2";
                }
                result += dlitelnost_impulsa.ToString("000");
                result += reley_is_on == true ? "1" : "0";
                return result;
            }

            public static string RequestExit(int Id)
            {
                String result = "GET3" + Id.ToString("0");
                return result;
            }
        }

        public class IButton
        {
            public static string Filter = "butn";
            public int Id;
            /// <summary>
            /// Two digits in both directions. A value above 99 widens ToString's output.
            /// </summary>
            public byte owner_num;
            public bool on_off_guard;
            public bool exit1;
            public bool exit2;
            public bool exit3;
            public bool exit4;
            private string _button = "";
            /// <summary>
            /// Set only through the button setter and the parsing constructor. Both the getter and
            /// ToString depend on it.
            /// </summary>
            private bool button_on;

            /// <summary>
            /// A code is accepted only if it has exactly 16 characters, each pair being a valid hex
            /// byte. The parsed value itself is thrown away.
            /// </summary>
            private bool CheckCode(string code)
            {
                bool result = false;
                // The length check comes first, so a 15- or 17-character code is refused without
                // parsing. A null code throws here, outside the try.
                if (code.Length == 16)
                {
                    try
                    {
                        // Steps two characters at a time over the 16, so exactly eight pairs are
                        // checked. "0A1B2C3D4E5F6071" passes, while a code starting "0G" fails at
                        // the first pair.
                        for (int i = 0; i < 16; )
                        {
                            string str = code.Substring(i, 2);
                            byte b = byte.Parse(str, System.Globalization.NumberStyles.HexNumber);
                            i += 2;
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
                // A key that is not enabled always reports an empty code.
                get { if (button_on) return _button; else return ""; }
                set
                {
                    // An invalid code, including "", stores the placeholder and switches the key
                    // off. This keeps a 16-character value in _button.
                    if (!CheckCode(value))
                    {
                        _button = "0001020304050607";
                        button_on = false;
                    }
                    else
                    {
                        _button = value;
                        button_on = true;
                    }
                }
            }

            public IButton(int id)
            {
                Id = id;
                button = "0001020304050607";
                on_off_guard = false;
                exit1 = false;
                exit2 = false;
                exit3 = false;
                exit4 = false;
                // The placeholder code is well-formed hex, so the setter above turns the key on,
                // and this line turns it off again.
                button_on = false;
            }

            public IButton(string message)
            {
                // Positions are id 4 to 5, on flag 6, code 7 to 22, owner 23 to 24 and flags 25 to
                // 29. This is the same layout ToString writes, 30 characters.
                Id = int.Parse(message.Substring(4, 2));
                button_on = Convert.ToBoolean(message[6] - '0');
                // The parsed on-flag is overwritten by the button setter, so after parsing it
                // reflects whether the 16 characters are valid hex.
                if (button_on)
                {
                    button = message.Substring(7, 16);
                }
                else
                {
                    // An off key gets "", which the setter replaces with the placeholder while
                    // keeping the key off.
                    button = "";
                }
                // Convert.ToByte parses the two decimal digits and throws on anything else.
                owner_num = Convert.ToByte(message.Substring(23, 2));
                on_off_guard = Convert.ToBoolean(message[25] - '0');
                exit1 = Convert.ToBoolean(message[26] - '0');
                exit2 = Convert.ToBoolean(message[27] - '0');
                exit3 = Convert.ToBoolean(message[28] - '0');
                exit4 = Convert.ToBoolean(message[29] - '0');
            }

            public override string ToString()
            {
                // A two-digit number, so Id 0 gives "SETi01".
                string result = "SETi" + (Id + 1).ToString("00");
                string resButton = "";
                resButton = button;
                result += button_on == true ? "1" : "0";
                // When the key is off, the getter returns "", so the fixed filler 00 01 … 07 (16
                // characters) is written instead.
                if (resButton.Length == 16)
                {
                    result += resButton;
                }
                else
                {
                    for (int i = 0; i < 8; i++)
                    {
                        // The filler built here is the same text as the placeholder code
                        // "0001020304050607".
                        result += i.ToString("00");
                    }
                }
                result += owner_num.ToString("00");
                result += on_off_guard == true ? "1" : "0";
                result += exit1 == true ? "1" : "0";
                result += exit2 == true ? "1" : "0";
                result += exit3 == true ? "1" : "0";
                result += exit4 == true ? "1" : "0";
                return result;
            }

            /// <summary>
            /// Создает команду запроса iButton-a
            /// </summary>
            public static string RequestIButton(int Id)
            {
                String result = "GETi" + Id.ToString("00");
                return result;
            }
        }

        public class Others
        {
            public static string Filter = "others";
            /// <summary>
            /// Follows _money_phone through its setter.
            /// </summary>
            private byte money_phone_len;
            /// <summary>
            /// Neither _money_phone nor _pin_code has an initializer. Both stay null until their
            /// setters run, and in this class only the parsing constructor runs them.
            /// </summary>
            private string _money_phone;
            private string _pin_code;
            public bool moneyCheckIsOn;
            public byte moneyTreshold;
            public byte ignore_time;
            public byte on_guard_delay;
            public byte AP_name_len;
            public byte sms_to_be_send;
            public byte calls_to_be_made;
            public byte call_time;
            private string _AP_name = "";
            /// <summary>
            /// Filled from three-digit fields at 145 to 153 of a reply.
            /// </summary>
            public byte VERSION_MAJOR;
            public byte VERSION_MINOR;
            public byte VERSION_BUILD;
            public ushort WATCHDOG_COUNTER = 0;
            public SWTypes SWType = SWTypes.Unknown;

            public string money_phone
            {
                get { return _money_phone; }
                set
                {
                    // The number is cut to 10 characters. An empty value becomes "*111#".
                    if (value.Length > 10)
                    {
                        _money_phone = value.Substring(0, 10);
                    }
                    else if (value == "")
                    {
                        _money_phone = "*111#";
                    }
                    else
                    {
                        _money_phone = value;
                    }
                    money_phone_len = (byte)_money_phone.Length;
                }
            }

            public string pin_code
            {
                get { return _pin_code; }
                // For example, "12_34_5" becomes "12345", "123" becomes "11111" and "1234567"
                // becomes "12345".
                set
                {
                    // Underscores are removed first. Fewer than 5 characters left gives "11111",
                    // and more than 5 are cut down to 5, so the PIN always has exactly 5
                    // characters.
                    value = value.Replace("_", "");
                    if (value.Length > 5)
                    {
                        _pin_code = value.Substring(0, 5);
                    }
                    else if (value == "" || value.Length < 5)
                    {
                        _pin_code = "11111";
                    }
                    else
                    {
                        _pin_code = value;
                    }
                }
            }

            public string AP_name
            {
                get { return _AP_name; }
                // AP_name_len follows the stored name, so it is never more than 50.
                set
                {
                    // The name is cut to 50 characters. An empty value is replaced by the default
                    // APN.
                    if (value.Length > 50)
                    {
                        _AP_name = value.Substring(0, 50);
                    }
                    else if (value.Length == 0)
                    {
                        _AP_name = "www.ab.kyivstar.net";
                    }
                    else
                    {
                        _AP_name = value;
                    }
                    AP_name_len = (byte)_AP_name.Length;
                }
            }

            /// <summary>
            /// Sets nothing. money_phone and pin_code stay null, AP_name stays "" and every number
            /// stays 0 until assigned.
            /// </summary>
            public Others(int id)
            {
            }

            public Others(string message)
            {
                // This local variable hides the field. The field is still updated, through the
                // money_phone setter.
                byte money_phone_len = byte.Parse(message.Substring(6, 2));
                // Each text block is twice its character limit wide: 20 for 10 characters here and
                // 100 for 50 for the APN.
                money_phone = TextProcessing.DecodeSMSText(message.Substring(8, 20), money_phone_len);
                // The five characters at 28 to 32 go through the setter, which strips underscores
                // and replaces a short result with "11111".
                pin_code = message.Substring(28, 5);
                moneyCheckIsOn = Convert.ToBoolean(message[33] - '0');
                moneyTreshold = byte.Parse(message.Substring(34, 3));
                ignore_time = byte.Parse(message.Substring(37, 3));
                on_guard_delay = byte.Parse(message.Substring(40, 3));
                // The APN length sits at 43 to 44, and the block after it spans 45 to 144.
                byte ap_len = byte.Parse(message.Substring(43, 2));
                AP_name = TextProcessing.DecodeSMSText(message.Substring(45, 100), ap_len);
                VERSION_MAJOR = byte.Parse(message.Substring(145, 3));
                VERSION_MINOR = byte.Parse(message.Substring(148, 3));
                VERSION_BUILD = byte.Parse(message.Substring(151, 3));
                sms_to_be_send = byte.Parse(message.Substring(154, 3));
                calls_to_be_made = byte.Parse(message.Substring(157, 3));
                call_time = byte.Parse(message.Substring(160, 3));
                // Five digits at 163 to 167. ushort.Parse throws for a value above 65535.
                WATCHDOG_COUNTER = ushort.Parse(message.Substring(163, 5));
                // The letter at 168 is the last character read, so the reply must be at least 169
                // characters long.
                switch (message[168])
                {
                    case 'S':
                        SWType = SWTypes.Simple;
                        break;
                    case 'A':
                        SWType = SWTypes.Advanced;
                        break;
                    default:
                        SWType = SWTypes.Unknown;
                        break;
                }
            }

            public override string ToString()
            {
                // No block number follows the prefix. The money-phone length comes next.
                string result = "SET5";
                TextProcessing.EncodedText eText = TextProcessing.EncodeSMSText(money_phone, 10, true);
                result += eText.Length.ToString("00");
                result += eText.ConvertedText;
                // Always five characters once set through the property. A PIN that was never set
                // is null and adds nothing to the string.
                result += pin_code;
                result += moneyCheckIsOn == true ? "1" : "0";
                result += moneyTreshold.ToString("000");
                result += ignore_time.ToString("000");
                result += on_guard_delay.ToString("000");
                eText = TextProcessing.EncodeSMSText(AP_name, 50, true);
                result += eText.Length.ToString("00");
                result += eText.ConvertedText;
                result += sms_to_be_send.ToString("000");
                result += calls_to_be_made.ToString("000");
                result += call_time.ToString("000");
                // Five zeros take the place of the watchdog counter. Version and type are not
                // written, because the parser only reads them.
                result += "00000";
                return result;
            }

            public static string RequestOthers()
            {
                String result = "GET5";
                return result;
            }
        }

        public class Brelok
        {
            public static string Filter = "brel";
            public byte main_btn_groups;
            public byte secondary_btn_groups;
            public byte alarm_btn_groups;
            public byte off_btn_groups;
            private string _sms_text = "";
            private byte sms_len;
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
                    if (value.Length > 30)
                    {
                        _sms_text = value.Substring(0, 30);
                    }
                    else
                    {
                        _sms_text = value;
                    }
                    sms_len = (byte)_sms_text.Length;
                }
            }

            /// <summary>
            /// Leaves every group byte and voice_msg at 0, every flag false and the text "" with
            /// sms_len 0.
            /// </summary>
            public Brelok()
            { }

            public Brelok(string message)
            {
                // The groups are read from index 4, right after the "SETb" prefix, so this layout
                // matches ToString.
                main_btn_groups = Convert.ToByte(message.Substring(4, 3));
                secondary_btn_groups = Convert.ToByte(message.Substring(7, 3));
                alarm_btn_groups = Convert.ToByte(message.Substring(10, 3));
                off_btn_groups = Convert.ToByte(message.Substring(13, 3));
                main_btn_on = Convert.ToBoolean(message[16] - '0');
                secondary_btn_on = Convert.ToBoolean(message[17] - '0');
                alarm_btn_on = Convert.ToBoolean(message[18] - '0');
                off_btn_on = Convert.ToBoolean(message[19] - '0');
                voice_msg = Convert.ToByte(message.Substring(20, 3));
                sms_len = byte.Parse(message.Substring(23, 2));
                // The 60-character text block ends at 84, so the reply must be at least 85
                // characters. The setter then resets sms_len from the decoded text.
                sms_text = TextProcessing.DecodeSMSText(message.Substring(25, 60), sms_len);
            }

            public override string ToString()
            {
                // Layout is four three-digit group fields at 4 to 15, four flags at 16 to 19,
                // voice at 20 to 22, text length at 23 to 24 and text from 25. These are the
                // positions the parser reads.
                string result = "SETb";
                result += main_btn_groups.ToString("000");
                result += secondary_btn_groups.ToString("000");
                result += alarm_btn_groups.ToString("000");
                result += off_btn_groups.ToString("000");
                result += main_btn_on == true ? "1" : "0";
                result += secondary_btn_on == true ? "1" : "0";
                result += alarm_btn_on == true ? "1" : "0";
                result += off_btn_on == true ? "1" : "0";
                result += voice_msg.ToString("000");
                var txt = TextProcessing.EncodeSMSText(sms_text, 30, true);
                result += txt.Length.ToString("00");
                result += txt.ConvertedText;
                return result;
            }

            public static string Request()
            {
                String result = "GETb";              
                return result;
            }
        }

        public class OwnerNotiffs
        {
            public static string Filter = "notifs";
            /// <summary>
            /// Five digits each, so the full UInt16 range, 0 to 65535, fits.
            /// </summary>
            public UInt16 call_notiffs;
            public UInt16 sms_notiffs;
            public int Id = 0;

            public OwnerNotiffs(int id)
            {
                Id = id;
                call_notiffs = 0;
                sms_notiffs = 0;
            }

            public OwnerNotiffs(string message)
            {
                // Two digits at 6 and 7, stored as sent. The counters follow at 8 to 12 and 13 to
                // 17.
                Id = int.Parse(message.Substring(6, 2));
                // In the reply SMS comes before calls, while ToString writes calls first.
                sms_notiffs = UInt16.Parse(message.Substring(8, 5));
                call_notiffs = UInt16.Parse(message.Substring(13, 5));
            }

            public override string ToString()
            {
                // The command is 16 characters: prefix, two-digit number, then five digits for
                // calls and five for SMS.
                string result = "SET4" + (Id + 1).ToString("00");
                result += call_notiffs.ToString("00000");
                result += sms_notiffs.ToString("00000");
                return result;
            }

            public static string RequestOwnerNotiffs(int Id)
            {
                String result = "GET4" + Id.ToString("00");
                return result;
            }
        }

        public class PowerZone
        {
            public static string Filter = "power";
            public int Id;
            /// <summary>
            /// name_len and sms_len follow their texts through the setters.
            /// </summary>
            private byte name_len;
            private string _name = "";
            public bool on_guard;
            public bool off_guard_monitor;
            public bool on_guard_monitor;
            private byte sms_len;
            private string _sms_text = "";
            private float _treshold_ext;
            private float _treshold_int;
            public byte groups_no;
            public bool ignore_time_is_on;
            public byte voice_msg;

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

            public string sms_text
            {
                get { return _sms_text; }
                set
                {
                    if (value.Length > 30)
                    {
                        _sms_text = value.Substring(0, 30);
                    }
                    else
                    {
                        _sms_text = value;
                    }
                    sms_len = (byte)_sms_text.Length;
                }
            }

            public float treshold_ext
            {
                get { return _treshold_ext; }
                set
                {
                    // Values above 18 V are clamped. There is no lower bound.
                    if (value > 18.0f)
                        value = 18.0f;
                    _treshold_ext = value;
                }
            }

            public float treshold_int
            {
                get { return _treshold_int; }
                set
                {
                    if (value > 18.0f)
                        value = 18.0f;
                    _treshold_int = value;
                }
            }

            public PowerZone(int id)
            {
                // Common defaults come first. The switch below sets per-id thresholds and texts
                // through the setters, which cut the name to 10 and the SMS text to 30 characters.
                Id = id;
                on_guard = false;
                off_guard_monitor = false;
                on_guard_monitor = true;               
                ignore_time_is_on = true;
                groups_no = 0;
                voice_msg = 0;
                // Each of the four ids has its own default thresholds and texts. Any other id
                // throws.
                switch (id)
                {
                    case 0:
                        {
                            treshold_ext = 12.0f;
                            treshold_int = 12.0f;
                            name = "Пит.выкл.";
                            sms_text = "Внешнее питание отключено";
                        }
                        break;
                    case 1:
                        {
                            treshold_ext = 13.0f;
                            treshold_int = 13.0f;
                            name = "Пит.вкл.";
                            sms_text = "Внешнее питание включено";
                        }
                        break;
                    case 2:
                        {
                            treshold_ext = 11.5f;
                            treshold_int = 6.8f;
                            name = "Бат.низк.";
                            sms_text = "Низкий заряд батареи";
                        }
                        break;
                    case 3:
                        {
                            treshold_ext = 11.0f;
                            treshold_int = 6.5f;
                            name = "Бат.разр.";
                            sms_text = "Батарея разряжена,отключение";
                        }
                        break;
                    default:
                        throw new Exception("Wrong ID for PowerZone");
                }
            }

            public override string ToString()
            {
                // A one-digit number, so Id 0 gives "SETp1".
                string result = "SETp" + (Id + 1).ToString("0");
                // The name block is encoded with a 10-character limit and the SMS block with 30.
                // The parser reads 20 and 60 characters for them.
                var txt = TextProcessing.EncodeSMSText(name, 10, true);
                result += txt.Length.ToString("00");
                result += txt.ConvertedText;
                // Three flags follow the name block, on_guard first, in the order the parser reads
                // at 28 to 30.
                result += on_guard == true ? "1" : "0";
                result += off_guard_monitor == true ? "1" : "0";
                result += on_guard_monitor == true ? "1" : "0";
                txt = TextProcessing.EncodeSMSText(sms_text, 30, true);
                result += txt.Length.ToString("00");
                result += txt.ConvertedText;
                result += groups_no.ToString("000");
                // Volts are turned into raw counts, as in ADCZone. 12.0 / 0.06645751633986928 ≈
                // 180.6, which is written as "181".
                float tr = (float)(treshold_ext / VoltageKoefficient);
                result += tr.ToString("000");
                // The 18 V cap gives at most about 270.8, written "271", so both thresholds fit
                // three digits.
                tr = (float)(treshold_int / VoltageKoefficient);
                result += tr.ToString("000");
                result += voice_msg.ToString("000");
                // ignore_time_is_on is the last character, matching the parser's last index, 105.
                result += ignore_time_is_on == true ? "1" : "0";
                return result;
            }

            public PowerZone(string message)
            {
                // The id is read from index 5, while ToString writes it at index 4.
                Id = int.Parse(message.Substring(5, 1));
                // Clears name and name_len before the length is read. The setter then recomputes
                // name_len from the decoded name.
                name = "";
                name_len = byte.Parse(message.Substring(6, 2));
                name = TextProcessing.DecodeSMSText(message.Substring(8, 20), name_len);
                on_guard = Convert.ToBoolean(message[28] - '0');
                off_guard_monitor = Convert.ToBoolean(message[29] - '0');
                on_guard_monitor = Convert.ToBoolean(message[30] - '0');
                sms_text = "";
                sms_len = byte.Parse(message.Substring(31, 2));
                sms_text = TextProcessing.DecodeSMSText(message.Substring(33, 60), sms_len);
                // The counts at 93 to 95 are scaled and then clamped by the setter, so 999 gives
                // about 66.4 and is stored as 18.
                float f = (float)(int.Parse(message.Substring(93, 3)) * VoltageKoefficient);
                treshold_ext = f;
                f = (float)(int.Parse(message.Substring(96, 3)) * VoltageKoefficient);
                treshold_int = f;
                groups_no = byte.Parse(message.Substring(99, 3));
                voice_msg = byte.Parse(message.Substring(102, 3));
                // Index 105 is the last one read, so the reply must be at least 106 characters
                // long.
                ignore_time_is_on = Convert.ToBoolean(message[105] - '0');
            }

            /// <summary>
            /// The same scale as ADCZone, kept separately, so both must change together.
            /// </summary>
            private static double VoltageKoefficient = 0.06645751633986928;

            public static string Request(int Id)
            {
                string result = "GETp" + Id.ToString("0");
                return result;
            }
        }
    }
}
