/*
 * Converts a tracker device's settings between the fixed-layout text the device sends and objects
 * whose properties a web page can show and edit. Most nested setting classes parse one device
 * reply in a string constructor, reading fixed-width hex fields, flag digits and length-prefixed
 * text in order from just past the reply's prefix. ToString writes the same fields in the same
 * order behind a "CONFS" prefix and a per-type letter, and a static Request builds the matching
 * "CONFG" read command. GetSettingType picks the class for a reply from its prefix, and
 * GetAllReadCommands lists a read command for every slot. EncodeSMSText and DecodeSMSText turn
 * text fields into two hex digits per character, using either a shared character table or
 * single-byte codes, and the WebPageDisplay attribute carries each property's page label and
 * flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace Encoders
{
    /// <summary>
    /// Works as a container for the setting types and codecs. Every member is static or nested
    /// except GetSettingType, which is the only one that needs an instance of Tracker_v1.
    /// </summary>
    public class Tracker_v1
    {
        public static string NewLine = "\r\n";
        /// <summary>
        /// Separator placed before a checksum in message text.
        /// </summary>
        public static string CheckSumSeparator = "|";

        /// <summary>
        /// Longest owner or exit name kept, in characters. The Name setters of Owner and Exit cut
        /// longer text to this length, and their ToString methods pass it to EncodeSMSText as the
        /// maximum, so a name never sends more than ten codes. Because this is a static field and
        /// not a constant, a change at run time affects every later assignment and encoding.
        /// </summary>
        public static byte NAME_LENGHT = 10;
        /// <summary>
        /// Longest alarm text a zone keeps. GenericZone.MessageText cuts to this length on every
        /// assignment, including text decoded from a reply, and GenericZone.ToString encodes at
        /// most this many characters.
        /// </summary>
        public static byte ALARM_MESSAGE_LENGHT = 15;
        /// <summary>
        /// Limits for the three GPRS text fields: the access point here, then the HTTP server name
        /// and the domain below. The Gprs property setters store text of any length. Only
        /// Gprs.ToString cuts it, by passing these values to the encoder as maxLen, so a
        /// 35-character access point stays whole on the page but only its first 30 characters are
        /// sent.
        /// </summary>
        public static byte ACCESS_POINT_LEN = 30;
        public static byte HTTP_ADDRESS_LEN = 40;
        public static byte DOMAIN_LEN = 20;

        /// <summary>
        /// Used for detecting the structure corresponding to data type.
        /// </summary>
        /// <param name="curr_str"></param>
        /// <returns></returns>
        public Type GetSettingType(string curr_str)
        {
            // Returns null when no known prefix matches, so callers must handle a null type. The
            // prefixes are compared case-sensitively, so "AZONE" and "aZONE" select different
            // types.
            Type t_type = null;
            // Every type returned here parses its reply from a fixed index, 4 or 5, equal to the
            // length of its own filter, and does not read Filter.Length, so a filter's length must
            // not change. The first matching prefix wins. No filter listed here is a prefix of
            // another, so the order of these tests does not affect the result. A null curr_str
            // throws NullReferenceException at the first test.
            if (curr_str.StartsWith(Owner.Filter))
            {
                t_type = typeof(Owner);
            }
            else if (curr_str.StartsWith(DigitalZone.Filter))
            {
                t_type = typeof(DigitalZone);
            }
            else if (curr_str.StartsWith(Exit.Filter))
            {
                t_type = typeof(Exit);
            }
            else if (curr_str.StartsWith(AnalogZone.Filter))
            {
                t_type = typeof(AnalogZone);
            }
            else if (curr_str.StartsWith(TempZone.Filter))
            {
                t_type = typeof(TempZone);
            }
            else if (curr_str.StartsWith(TempSensor.Filter))
            {
                t_type = typeof(TempSensor);
            }
            else if (curr_str.StartsWith(SignalZone.Filter))
            {
                t_type = typeof(SignalZone);
            }
            else if (curr_str.StartsWith(AccelerometerZone.Filter))
            {
                t_type = typeof(AccelerometerZone);
            }
            else if (curr_str.StartsWith(PowerZone.Filter))
            {
                t_type = typeof(PowerZone);
            }
            else if (curr_str.StartsWith(File.Filter))
            {
                t_type = typeof(File);
            }
            else if (curr_str.StartsWith(Memory.Filter))
            {
                t_type = typeof(Memory);
            }
            else if (curr_str.StartsWith(Gprs.Filter))
            {
                t_type = typeof(Gprs);
            }
            else if (curr_str.StartsWith(SwUpdateParams.Filter))
            {
                t_type = typeof(SwUpdateParams);
            }

            return t_type;
        }


        /// <summary>
        /// Class used for detecting adding the attributes to some properties to be displayed in web interface.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property)]
        public class WebPageDisplay : Attribute
        {
            /// <summary>
            /// Page flags: Editable allows input, Visible hides the field, ValuesEnumType supplies
            /// the list choices, and IsInternalNumber marks the zero-based id.
            /// </summary>
            public bool Editable = false;
            /// <summary>
            /// Label shown on the page beside the property's value.
            /// </summary>
            public string Text = "";
            /// <summary>
            /// Set on string properties whose value must be one of an enum's names, such as
            /// DigitalZone.ZoneMode, Exit.Mode and SwUpdateParams.UpdateSourceString. The attribute
            /// only carries the type. Each property converts the chosen name itself with Enum.Parse
            /// and has its own rule for text that does not parse.
            /// </summary>
            public Type ValuesEnumType = null;
            public bool Visible = true;
            public bool IsInternalNumber = false;

        }


        #region Crteate Structures

        /// <summary>
        /// Used for comberting the parameters to be displayed in format: name-type-value
        /// </summary>
        public class EncodedText
        {
            /// <summary>
            /// Length counts source characters. ConvertedText holds two hex digits per character.
            /// </summary>
            public string ConvertedText;
            /// <summary>
            /// A byte, so it can count at most 255 characters. Every maxLen passed to EncodeSMSText
            /// in this class is 40 or less, well inside that range, and the length is written out
            /// as two hex digits.
            /// </summary>
            public byte Length;
        }

        #region Connection

        public class ConfigConnectionCable
        {
            public static string StateRequest = "CONFGC";
            public static string ConnectCommand = "CONFSC03";
            public static string ConnectedAnswer = "CCON03";
            public static string ConfigFilter = "DTC";
            public static string UrcFilter = "URC";
        }

        public class ConfigConnectionGprs
        {
            public static string DevicePingRequest = "GET P";
            public static string DeviceAnswerToPing = "PPiNg";
            public static string DeviceAnswerToCommand = "GET A";
            public static int PortNumber = 90;
        }

        #endregion

        #region Owner

        /// <summary>
        /// One of the ten owners the device stores: a phone number, an optional iButton code, a
        /// name, and the owner's alarm, guard and call flags. An owner is built empty from an id or
        /// parsed from an OWNER reply, edited through the page properties, and sent back by
        /// ToString as a CONFSO command. The phone and iButton active flags follow from the values
        /// set, except right after parsing, when they are taken from the reply.
        /// </summary>
        public class Owner
        {
            #region Common

            public const string Filter = "OWNER";
            /// <summary>
            /// Longest phone number kept, in characters. The Phone setter cuts to it, and ToString
            /// passes it to the encoder as maxLen.
            /// </summary>
            public const byte OWNER_PHONE_LENGTH = 15;
            /// <summary>
            /// Byte length of an iButton code, which is sixteen hex digits both on the wire and on
            /// the page.
            /// </summary>
            public const byte OWNER_IBUTTON_LENGTH = 8;
            public const byte Count = 10; // the number of devices of this type in microcontroller memory

            private byte _ID;
            /// <summary>
            /// The zero-based slot number. The public setter accepts any byte without checking it
            /// against Count, and ToString sends whatever id it holds.
            /// </summary>
            [WebPageDisplay(Editable = false, Text = "Internal number", Visible = false, IsInternalNumber = true)]
            public byte ID
            {
                get { return _ID; }
                set { _ID = value; }
            }

            [WebPageDisplay(Editable = false, Text = "Owner number")]
            public byte VisibleNumber
            {
                // Pages show ids starting from 1, while the device uses 0-based ids.
                get { return (byte)(ID + 1); }
            }

            /// <summary>
            /// Fixed label shown under "Setting type". Every ParameterType in this class returns
            /// its own constant text, so the value never depends on the object's state.
            /// </summary>
            [WebPageDisplay(Editable = false, Text = "Setting type")]
            public string ParameterType
            {
                get
                {
                    string ret_val = "Owner";
                    return ret_val;
                }
            }
            #endregion

            #region Zone mode


            /// <summary>
            /// Has no public setter. The Phone setter turns it on for an accepted number and off
            /// for a rejected or empty one, the byte constructor clears it, and the parsing
            /// constructor overwrites it with the reply's flag.
            /// </summary>
            private bool _OwnerOn;
            /// <summary>
            /// A private field with no property. The IButton setter sets it to match whether the
            /// assigned array was accepted, the constructors set it directly afterwards, and
            /// TextIButton reads it to decide whether to show the code.
            /// </summary>
            private bool IButtonIsOn;
            private bool _GuardConfirmCall;
            private bool _GuardConfirmSMS;
            private bool _ReceivesAlarmSMS;
            private bool _ReceivesAlarmCall;
            private bool _AutoAnswer;
            private bool _ChangeGuardWhenCall;
            private bool _AllowCSDConnection;

            private string phone = string.Empty;
            [WebPageDisplay(Editable = true, Text = "Phone number")]
            public string Phone
            {
                get
                {
                    return phone;
                }
                set
                {
                    // The first character is left out of the digit check, so a leading '+' is
                    // allowed. An empty value clears the phone and marks the owner inactive.
                    // Longer numbers are cut to 15 characters.
                    if (value.Length > 0 && OnlyDigitsInString(value.Substring(1, value.Length - 1)))
                    {
                        // A single character also passes, because the checked remainder is then
                        // empty and OnlyDigitsInString treats an empty string as all digits. A
                        // 17-character number keeps only its first 15 characters. In both cases
                        // the owner becomes active.
                        if (value.Length > OWNER_PHONE_LENGTH) phone = value.Substring(0, OWNER_PHONE_LENGTH);
                        else phone = value;
                        _OwnerOn = true;
                    }
                    else
                    {
                        // Reached for an empty value and for any non-digit after the first
                        // character. For example, "+3706a1" leaves Phone empty and the owner
                        // inactive, and the digits before the letter are not kept. A null value
                        // never reaches this point, because value.Length throws first.
                        phone = "";
                        _OwnerOn = false;
                    }
                }
            }

            /// <summary>
            /// Read-only on the page. An owner becomes active when it is given an accepted phone
            /// number and inactive when the phone is cleared, apart from the state copied from a
            /// parsed reply.
            /// </summary>
            [WebPageDisplay(Editable = false, Text = "Owner is active")]
            public bool OwnerOn
            {
                get
                {
                    return _OwnerOn;
                }
            }

            /// <summary>
            /// Always eight bytes, the length the IButton setter checks. The setter either copies
            /// into this array or replaces it with a new zeroed array of the same length.
            /// </summary>
            private byte[] ibutton = new byte[OWNER_IBUTTON_LENGTH];
            private byte[] IButton
            {
                get
                {
                    return ibutton;
                }
                set
                {
                    // A valid code is copied into the existing array. A code of any other length,
                    // or null, clears it to zeros and turns the iButton off.
                    if (value != null && value.Length == OWNER_IBUTTON_LENGTH)
                    {
                        // Copying keeps the existing array object, so a later change to the
                        // caller's array does not affect the stored code.
                        for (byte i = 0; i < OWNER_IBUTTON_LENGTH; i++) ibutton[i] = value[i];
                        IButtonIsOn = true;
                    }
                    else
                    {
                        // Replaces the array instead of zeroing it, so a reference obtained
                        // earlier from the IButton getter still holds the old bytes. The length
                        // stays eight, which the CodeToString call in TextIButton relies on.
                        ibutton = new byte[OWNER_IBUTTON_LENGTH];
                        IButtonIsOn = false;
                    }
                }
            }

            [WebPageDisplay(Editable = true, Text = "IButton code")]
            public string TextIButton
            {
                get
                {
                    string ret_val = "";
                    // Hidden while the iButton is off, so the zero code never shows on the page.
                    if (IButtonIsOn) ret_val = CodeToString(IButton, OWNER_IBUTTON_LENGTH);
                    return ret_val;
                }
                // Expects 16 hex digits for the 8 bytes. StringToByteArray returns null for empty,
                // odd-length or non-hex text, which clears the code.
                set
                {
                    try
                    {
                        // StringToByteArray returns one byte per two hex digits.
                        // "0102030405060708" gives eight bytes and turns the iButton on. "0102"
                        // gives two bytes, fails the setter's length check and clears the code,
                        // the same result as empty or non-hex text.
                        IButton = StringToByteArray(value);
                    }
                    catch
                    {
                        IButton = new byte[OWNER_IBUTTON_LENGTH];
                    }
                }
            }

            [WebPageDisplay(Editable = true, Text = "Guard on/off confirm call")]
            public bool GuardConfirmCall
            {
                get
                {
                    return _GuardConfirmCall;
                }
                set
                {
                    _GuardConfirmCall = value;
                }
            }

            [WebPageDisplay(Editable = true, Text = "Guard on/off confirm sms")]
            public bool GuardConfirmSMS
            {
                get
                {
                    return _GuardConfirmSMS;
                }
                set
                {
                    _GuardConfirmSMS = value;
                }
            }

            string name = string.Empty;
            [WebPageDisplay(Editable = true, Text = "Owner name")]
            public string Name
            {
                get
                {
                    return name;
                }
                set
                {
                    // Names longer than NAME_LENGHT, 10 characters, are cut to that length.
                    if (value.Length >= 0)
                    {
                        if (value.Length > NAME_LENGHT) name = value.Substring(0, NAME_LENGHT); else name = value;
                    }
                    else { name = "Owner " + this._ID.ToString(); }
                }
            }

            [WebPageDisplay(Editable = true, Text = "Receive alarm SMS")]
            public bool ReceivesAlarmSMS
            {
                get
                {
                    return _ReceivesAlarmSMS;
                }
                set
                {
                    _ReceivesAlarmSMS = value;
                }
            }

            [WebPageDisplay(Editable = true, Text = "Receive alarm call")]
            public bool ReceivesAlarmCall
            {
                get
                {
                    return _ReceivesAlarmCall;
                }
                set
                {
                    _ReceivesAlarmCall = value;
                }
            }

            [WebPageDisplay(Editable = true, Text = "Auto answer when call")]
            public bool AutoAnswer
            {
                get
                {
                    return _AutoAnswer;
                }
                set
                {
                    _AutoAnswer = value;
                }
            }

            [WebPageDisplay(Editable = true, Text = "Auto gurad on/off when call")]
            public bool ChangeGuardWhenCall
            {
                get
                {
                    return _ChangeGuardWhenCall;
                }
                set
                {
                    _ChangeGuardWhenCall = value;
                }
            }

            [WebPageDisplay(Editable = true, Text = "Allow CSD connection")]
            public bool AllowCSDConnection
            {
                get
                {
                    return _AllowCSDConnection;
                }
                set
                {
                    _AllowCSDConnection = value;
                }
            }
            #endregion
            /// <summary>
            /// Ids from 0 to Count - 1 are accepted; anything else throws. The visible number and
            /// default name are the id plus one.
            /// </summary>
            public Owner(byte Id)
            {
                if (Id >= Count) throw new Exception("Owner not created by ID, too big. Requested ID=" + Id.ToString());
                else
                {
                    _ID = Id;
                    Phone = string.Empty;
                    _OwnerOn = false;
                    IButton = new byte[OWNER_IBUTTON_LENGTH];
                    // Needed after the line above. Any eight-byte array, including the new zeroed
                    // one, passes the IButton setter's length check and turns IButtonIsOn on, so
                    // the flag must be cleared again here.
                    IButtonIsOn = false;
                    GuardConfirmCall = false;
                    GuardConfirmSMS = false;
                    // Uses the visible number, so id 0 gets "Owner 1" and id 9 gets "Owner 10".
                    // That is eight characters, within the ten the Name setter keeps.
                    Name = "Owner " + (_ID + 1).ToString();
                    ReceivesAlarmSMS = false;
                    ReceivesAlarmCall = false;
                    AutoAnswer = false;
                    ChangeGuardWhenCall = false;
                    AllowCSDConnection = false;
                }
            }
            /// <summary>
            /// Parsing starts at 5, right after the five-character "OWNER" prefix. Layout: a
            /// two-hex-digit id, the phone length and text, an active digit, eight iButton bytes in
            /// hex, an iButton-active digit, two confirm digits, the name length and text, then
            /// five flag digits.
            /// </summary>
            public Owner(string msg)
            {
                byte pos = 5;
                // Read as two hex digits, so "09" is owner 9 and "0A" would be 10. Any value from
                // 0 to 255 is accepted here; only the byte constructor compares the id with Count.
                _ID = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;

                // The phone length is two hex digits counting characters, so "0C" announces a
                // 12-character number followed by 24 hex digits of table codes. pos is a byte.
                // With the 15- and 10-character limits the encoder applies, an owner reply is at
                // most 86 characters, which is inside a byte's range.
                byte str_len = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                // Each character takes two hex digits, so the text spans str_len * 2 characters.
                Phone = DecodeSMSText(msg.Substring(pos, str_len * 2), str_len, false);
                pos += (byte)(str_len * 2);

                // The parsed active flag is set after Phone, so it overrides the value the Phone
                // setter derived.
                _OwnerOn = Convert.ToBoolean(msg[pos] - 48); pos++;

                // Assigning an eight-byte array runs the setter's accepted branch, which copies
                // zeros into the existing array. The loop below then fills that array.
                IButton = new byte[Owner.OWNER_IBUTTON_LENGTH];
                for (byte i = 0; i < Owner.OWNER_IBUTTON_LENGTH; i++)
                {
                    // The IButton getter returns the stored array, so each element written here
                    // lands directly in it without going through the setter again.
                    IButton[i] = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                }

                // Set after the byte loop, so the stored flag wins over the state set when the
                // array was assigned.
                IButtonIsOn = Convert.ToBoolean(msg[pos] - 48); pos++;

                // The two confirm flags sit between the iButton and the name, in the same order
                // ToString writes them.
                GuardConfirmCall = Convert.ToBoolean(msg[pos] - 48); pos++;
                GuardConfirmSMS = Convert.ToBoolean(msg[pos] - 48); pos++;

                str_len = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                // Decoded in table mode and passed through the Name setter, so a name longer than
                // ten characters from the device is cut here.
                Name = DecodeSMSText(msg.Substring(pos, str_len * 2), str_len, false);
                pos += (byte)(str_len * 2);

                ReceivesAlarmSMS = Convert.ToBoolean(msg[pos] - 48); pos++;
                ReceivesAlarmCall = Convert.ToBoolean(msg[pos] - 48); pos++;
                AutoAnswer = Convert.ToBoolean(msg[pos] - 48); pos++;
                ChangeGuardWhenCall = Convert.ToBoolean(msg[pos] - 48); pos++;
                // The position after the last flag is not compared with the message length, so any
                // trailing characters are ignored.
                AllowCSDConnection = Convert.ToBoolean(msg[pos] - 48); pos++;
            }
            /// <summary>
            /// Fields are written in exactly the order the parsing constructor reads them, prefixed
            /// "CONFSO". Any change must be mirrored on both sides and in the device.
            /// </summary>
            public override string ToString()
            {
                string ret_val = "CONFSO";

                ret_val += ID.ToString("X2");

                var code = EncodeSMSText(Phone, OWNER_PHONE_LENGTH, false, false);
                // The length goes first as two hex digits, followed by two hex digits per
                // character. For the phone "+123" this writes "04" and then "45010203": '+' is
                // table code 45, and the digits 1 to 3 are codes 01 to 03.
                ret_val += code.Length.ToString("X2");
                ret_val += code.ConvertedText;

                // For an owner built or edited here, this follows the phone. For a parsed owner,
                // it repeats the reply's flag until Phone is set again.
                ret_val += OwnerOn ? "1" : "0";

                // All eight bytes are written whether or not the iButton is on, always as sixteen
                // hex digits. The flag written after them carries IButtonIsOn.
                for (byte i = 0; i < OWNER_IBUTTON_LENGTH; i++) ret_val += IButton[i].ToString("X2");

                ret_val += IButtonIsOn ? "1" : "0";

                ret_val += GuardConfirmCall ? "1" : "0";
                ret_val += GuardConfirmSMS ? "1" : "0";

                code = EncodeSMSText(Name, NAME_LENGHT, false, false);
                // For the default name "Owner 1" this writes "07" and then "183A3128354101", one
                // table code per character, with code 41 for the space.
                ret_val += code.Length.ToString("X2");
                ret_val += code.ConvertedText;

                ret_val += ReceivesAlarmSMS ? "1" : "0";
                ret_val += ReceivesAlarmCall ? "1" : "0";
                ret_val += AutoAnswer ? "1" : "0";
                ret_val += ChangeGuardWhenCall ? "1" : "0";
                ret_val += AllowCSDConnection ? "1" : "0";

                return ret_val;
            }
            /// <summary>
            /// The id is written as two decimal digits, while ToString writes it in hex. The two
            /// forms agree for ids 0 to 9, which covers all ten owners.
            /// </summary>
            public static string Request(byte Id)
            {
                string ret_val = "CONFGO" + Id.ToString("00");
                return ret_val;
            }
        }
        #endregion

        #region Generic zone

        /// <summary>
        /// Alarm and filter settings shared by every zone type. DigitalZone, AnalogZone, PowerZone,
        /// AccelerometerZone, TempZone and SignalZone each hold one. Each parses it from the middle
        /// of its own reply through the string constructor and inserts its ToString output between
        /// the zone id and the zone's own fields, so the block has no prefix of its own.
        /// </summary>
        public class GenericZone
        {

            #region zone params - common
            // for zone state parameter
            private bool _IsMonitored;
            [WebPageDisplay(Editable = true, Text = "Is monitored")]
            public bool IsMonitored
            {
                get
                {
                    return this._IsMonitored;
                }
                set
                {
                    this._IsMonitored = value;
                }
            }

            private bool _SendsSMS;
            [WebPageDisplay(Editable = true, Text = "Sends alarm SMS")]
            public bool SendsSMS
            {
                get
                {
                    return this._SendsSMS;
                }
                set
                {
                    this._SendsSMS = value;
                }
            }

            private bool _SendsCall;
            [WebPageDisplay(Editable = true, Text = "Sends alarm calls")]
            public bool SendsCall
            {
                get
                {
                    return this._SendsCall;
                }
                set
                {
                    this._SendsCall = value;
                }
            }

            private bool _ShouldBeClosed;
            [WebPageDisplay(Editable = true, Text = "Should be closed")]
            public bool ShouldBeClosed
            {
                get
                {
                    return this._ShouldBeClosed;
                }
                set
                {
                    this._ShouldBeClosed = value;
                }
            }

            /// <summary>
            /// Starts empty and changes only through the MessageText setter, which keeps at most
            /// ALARM_MESSAGE_LENGHT characters.
            /// </summary>
            private string messageText=string.Empty;
            [WebPageDisplay(Editable = true, Text = "Alarm sms text")]
            public string MessageText
            {
                get
                {
                    return messageText;
                }
                set
                {
                    if (value.Length >= 0)
                    {
                        // Alarm texts longer than ALARM_MESSAGE_LENGHT, 15 characters, are cut.
                        if (value.Length > ALARM_MESSAGE_LENGHT) messageText = value.Substring(0, ALARM_MESSAGE_LENGHT);
                        else messageText = value;
                    }
                    else messageText = "Gen alrm ";
                }
            }

            /// <summary>
            /// The raw filter value as the device stores it. _FilterIsMsec says whether it counts
            /// milliseconds or seconds, and CheckZoneFilterTime may rewrite both together.
            /// </summary>
            private ushort _FilterTime;
            [WebPageDisplay(Editable = true, Text = "Filter time")]
            public string FilterTime
            {
                get
                {
                    // Shown as a plain decimal number. The unit comes from FilterIsMsec and is not
                    // part of this text.
                    return _FilterTime.ToString();
                }
                set
                {
                    // Unparseable or out-of-range text stores 10.
                    ushort ushort_value = 10;
                    try
                    {
                        ushort_value = ushort.Parse(value);
                    }
                    catch
                    {
                        ushort_value = 10;
                    }
                    _FilterTime = ushort_value;
                }
            }

            /// <summary>
            /// True when _FilterTime counts milliseconds. CheckZoneFilterTime, which runs at the
            /// start of ToString, can clear it and rescale the time.
            /// </summary>
            private bool _FilterIsMsec;
            [WebPageDisplay(Editable = true, Text = "Filter is millisecond")]
            public bool FilterIsMsec
            {
                get
                {
                    return this._FilterIsMsec;
                }
                set
                {
                    this._FilterIsMsec = value;
                }
            }

            /// <summary>
            /// Only millisecond values above 1000 are converted. Exactly 1000 ms stays in
            /// milliseconds.
            /// </summary>
            private void CheckZoneFilterTime()
            {
                // Both conditions are needed, because a value above 1000 that is already in
                // seconds must be left as it is.
                if (_FilterTime > 1000 && _FilterIsMsec == true)
                {
                    _FilterIsMsec = false;
                    // Integer division drops the remainder, so 1999 ms becomes 1 s, and 1001 ms
                    // also becomes 1 s.
                    _FilterTime /= 1000;
                }
            } 

            private bool _IgnoreWhenAlarmDelay;
            [WebPageDisplay(Editable = true, Text = "Ignore when alarm delay")]
            public bool IgnoreWhenAlarmDelay
            {
                get
                {
                    return this._IgnoreWhenAlarmDelay;
                }
                set
                {
                    this._IgnoreWhenAlarmDelay = value;
                }
            }

            private bool _GenerateMessageToServer;
            [WebPageDisplay(Editable = true, Text = "Generates message to server")]
            public bool GenerateMessageToServer
            {
                get
                {
                    return this._GenerateMessageToServer;
                }
                set
                {
                    this._GenerateMessageToServer = value;
                }
            }

            private bool _AutoOnGuardWhenClosed;
            [WebPageDisplay(Editable = true, Text = "Auto on guard when closed")]
            public bool AutoOnGuardWhenClosed
            {
                get
                {
                    return this._AutoOnGuardWhenClosed;
                }
                set
                {
                    this._AutoOnGuardWhenClosed = value;
                }
            }

            private bool _GeneratesAlarm;
            [WebPageDisplay(Editable = true, Text = "Generates alarm")]
            public bool GeneratesAlarm
            {
                get
                {
                    return this._GeneratesAlarm;
                }
                set
                {
                    this._GeneratesAlarm = value;
                }
            }

            private bool _IgnoreTimeIsOn;
            [WebPageDisplay(Editable = true, Text = "Ignore time is on")]
            public bool IgnoreTimeIsOn
            {
                get
                {
                    return this._IgnoreTimeIsOn;
                }
                set
                {
                    this._IgnoreTimeIsOn = value;
                }
            }


            private bool _OnGuardDelayIsOn;
            [WebPageDisplay(Editable = true, Text = "Onguard delay is on")]
            public bool OnGuardDelayIsOn
            {
                get
                {
                    return this._OnGuardDelayIsOn;
                }
                set
                {
                    this._OnGuardDelayIsOn = value;
                }
            }


            private bool _AlarmDelayIsOn;
            [WebPageDisplay(Editable = true, Text = "Alarm delay is on")]
            public bool AlarmDelayIsOn
            {
                get
                {
                    return this._AlarmDelayIsOn;
                }
                set
                {
                    this._AlarmDelayIsOn = value;
                }
            }   

            private bool _TempNotMonitored;
            [WebPageDisplay(Editable = true, Text = "Temporary not monitored")]
            public bool TempNotMonitored
            {
                get
                {
                    return this._TempNotMonitored;
                }
                set
                {
                    this._TempNotMonitored = value;
                }
            }


            #endregion
            /// <summary>
            /// Used by the zone classes' field initializers. Every flag starts false, the filter
            /// time starts at 0 and the alarm text is empty.
            /// </summary>
            public GenericZone()
            {
                this.MessageText = string.Empty;
            }
            public GenericZone(byte Id)
            {
            }
            /// <summary>
            /// This parses the zone settings shared by every zone type, starting at start_pos.
            /// Layout: four flag digits, a two-hex-digit text length, the text at two hex digits
            /// per character, a four-hex-digit filter time, then nine flag digits. pos returns the
            /// index just past this block, and the caller continues from there.
            /// </summary>
            public GenericZone(string msg, byte start_pos, out byte pos) 
            {
                // pos is the caller's variable passed as out, so it must be assigned before it is
                // read. It starts at start_pos and ends just past the ninth trailing flag.
                pos = start_pos;
                // Each flag is one character. The character code minus 48 gives '0' → 0 → false,
                // and any other character gives true.
                this.IsMonitored = Convert.ToBoolean(msg[pos] - 48); pos++;
                this.SendsSMS = Convert.ToBoolean(msg[pos] - 48); pos++;
                this.SendsCall = Convert.ToBoolean(msg[pos] - 48); pos++;
                this.ShouldBeClosed = Convert.ToBoolean(msg[pos] - 48); pos++;
                // Two hex digits counting characters: "05" means five characters, whose ten hex
                // digits follow.
                byte str_len = Convert.ToByte(msg.Substring(pos, 2), 16) ; pos++; pos++;
                // The MessageText setter applies here too, so a longer text from the device is cut
                // to 15 characters.
                this.MessageText = DecodeSMSText(msg.Substring(pos, str_len*2), str_len, false);
                pos += (byte)(str_len * 2);
                // The filter time is four hex digits, read unsigned. For example, "01F4" is 500.
                this._FilterTime = Convert.ToUInt16((msg.Substring(pos, 4)), 16); pos += 2; pos += 2;
                this.FilterIsMsec = Convert.ToBoolean(msg[pos] - 48); pos++;
                this.IgnoreWhenAlarmDelay = Convert.ToBoolean(msg[pos] - 48); pos++;
                this.GenerateMessageToServer = Convert.ToBoolean(msg[pos] - 48); pos++;
                this.AutoOnGuardWhenClosed = Convert.ToBoolean(msg[pos] - 48); pos++;
                this.GeneratesAlarm = Convert.ToBoolean(msg[pos] - 48); pos++;
                this.IgnoreTimeIsOn = Convert.ToBoolean(msg[pos] - 48); pos++;
                this.OnGuardDelayIsOn = Convert.ToBoolean(msg[pos] - 48); pos++;
                this.AlarmDelayIsOn = Convert.ToBoolean(msg[pos] - 48); pos++;
                // Nine flags follow the filter time, in the order ToString writes them.
                this.TempNotMonitored = Convert.ToBoolean(msg[pos] - 48); pos++;

            }
            /// <summary>
            /// Writes the fields in exactly the order the parsing constructor reads them, so both
            /// must change together. It does not add a command prefix; the owning zone adds it.
            /// </summary>
            public override string ToString()
            {
                // This normalises the filter time before it is encoded, and it changes the stored
                // values. A millisecond filter above 1000 becomes whole seconds by integer
                // division, so 2500 ms is sent as 2 s with the millisecond flag cleared.
                CheckZoneFilterTime();
                string ret_val = "";

                // The four leading flags go out as '1' or '0', the characters the parser turns
                // back into true and false.
                ret_val += this.IsMonitored ? "1" : "0";
                ret_val += this.SendsSMS ? "1" : "0";
                ret_val += this.SendsCall ? "1" : "0";
                ret_val += this.ShouldBeClosed ? "1" : "0";

                // No padding is added, so the block's length varies with the text. A reader can
                // find the filter time only after reading the length prefix.
                var code = EncodeSMSText(MessageText, ALARM_MESSAGE_LENGHT, false, false);
                ret_val += code.Length.ToString("X2");
                ret_val += code.ConvertedText;

                // Four uppercase hex digits, the width the parser reads back. A ushort never needs
                // more, and small values are zero-padded.
                ret_val += this._FilterTime.ToString("X4");

                ret_val += this.FilterIsMsec ? "1" : "0";
                ret_val += this.IgnoreWhenAlarmDelay ? "1" : "0";
                ret_val += this.GenerateMessageToServer ? "1" : "0";
                ret_val += this.AutoOnGuardWhenClosed ? "1" : "0";
                ret_val += this.GeneratesAlarm ? "1" : "0";
                ret_val += this.IgnoreTimeIsOn ? "1" : "0";
                ret_val += this.OnGuardDelayIsOn ? "1" : "0";
                ret_val += this.AlarmDelayIsOn ? "1" : "0";
                ret_val += this.TempNotMonitored ? "1" : "0";
                
                return ret_val;
            }
        }

        #endregion

        #region Digital zone

        /// <summary>
        /// One of the eight digital inputs. It holds the shared GenericZone block plus a mode, a
        /// guard flag, a normal state that ToString derives from the mode, and the physical and
        /// logical states the device reported, which the page can only read.
        /// </summary>
        public class DigitalZone
        {
            private enum DigitalZoneMode
            {
                NormallyOpen = 0,
                NormallyClosed,
                Change,
            }

            /// <summary>
            /// Only two states, mapped from and to the '0' and '1' digits by BoolToPhysicalState
            /// and PhysicalStateToBool.
            /// </summary>
            private enum DigitalZonePhysicalState
            {
                Closed = 0,
                Open,
            }

            private enum DigitalZoneLogicalState
            {
                Closed = 0,
                Open,
                Unknown,
            }

            private static DigitalZonePhysicalState BoolToPhysicalState(bool val)
            {
                DigitalZonePhysicalState ret_val = DigitalZonePhysicalState.Closed;
                if (val) ret_val = DigitalZonePhysicalState.Open;
                return ret_val;
            }
            private static bool PhysicalStateToBool(DigitalZonePhysicalState val)
            {
                bool ret_val = false;
                if (val == DigitalZonePhysicalState.Open) ret_val = true;
                return ret_val;
            }
            
            /// <summary>
            /// The wire numbers do not follow the enum numbering. Wire 0 is NormallyClosed and wire
            /// 1 is NormallyOpen, while the enum gives NormallyOpen the value 0. Any value above 2
            /// falls back to NormallyOpen.
            /// </summary>
            private static DigitalZoneMode ByteToZoneMode(byte val)
            {
                DigitalZoneMode ret_val = DigitalZoneMode.NormallyOpen;
                if (val == 0) ret_val = DigitalZoneMode.NormallyClosed;
                if (val == 1) ret_val = DigitalZoneMode.NormallyOpen;
                if (val == 2) ret_val = DigitalZoneMode.Change;
                return ret_val;
            }
            /// <summary>
            /// Inverse of ByteToZoneMode. NormallyClosed → 0, NormallyOpen → 1, Change → 2.
            /// </summary>
            private static byte ZoneModeToByte(DigitalZoneMode val)
            {
                byte ret_val = 0;
                if (val == DigitalZoneMode.NormallyClosed) ret_val = 0;
                if (val == DigitalZoneMode.NormallyOpen) ret_val = 1;
                if (val == DigitalZoneMode.Change) ret_val = 2;
                return ret_val;
            }
            
            private static DigitalZoneLogicalState ByteToLogicalState(byte val)
            {
                DigitalZoneLogicalState ret_val = DigitalZoneLogicalState.Unknown;
                if (val == 0) ret_val = DigitalZoneLogicalState.Closed;
                if (val == 1) ret_val = DigitalZoneLogicalState.Open;
                if (val == 2) ret_val = DigitalZoneLogicalState.Unknown;
                return ret_val;
            }
            
            /// <summary>
            /// The names follow enum declaration order, so the page lists NormallyOpen first. That
            /// order is not the wire numbering.
            /// </summary>
            public static string[] ZoneModes
            {
                get
                {
                    string[] names = Enum.GetNames(typeof(DigitalZoneMode));
                    return names;
                }
            }

            public const string Filter = "DZONE";
            public const byte Count = 8;

            private byte _ID;
            [WebPageDisplay(Editable = false, Text = "Internal number", Visible = false, IsInternalNumber = true)]
            public byte ID
            {
                get { return _ID; }
                set { _ID = value; }
            }

            [WebPageDisplay(Editable = false, Text = "Zone number")]
            public byte VisibleNumber
            {
                // For ids 0 to 7 this shows 1 to 8. Byte arithmetic wraps, so an id of 255 would
                // show as 0.
                get { return (byte)(ID + 1); }
            }

            [WebPageDisplay(Editable = false, Text = "Setting type")]
            public string ParameterType
            {
                get
                {
                    string ret_val = "Digital zone";
                    return ret_val;
                }
            }

            #region Zone mode
            
            /// <summary>
            /// Has no property, so the page can neither show nor edit it. ToString overwrites it
            /// from the mode before sending.
            /// </summary>
            private DigitalZonePhysicalState NormalState;

            /// <summary>
            /// Starts as NormallyOpen, the enum's zero value, until a reply or the ZoneMode setter
            /// changes it.
            /// </summary>
            private DigitalZoneMode _ZoneMode;
            [WebPageDisplay(Editable = true, Text = "Zone mode", ValuesEnumType=typeof (DigitalZoneMode))]
            public string ZoneMode
            {
                get
                {
                    return _ZoneMode.ToString();
                }
                set
                {
                    try
                    {
                        // Enum.Parse matches names case-sensitively. Any text that is not an exact
                        // mode name resets the mode to NormallyOpen and does not throw.
                        _ZoneMode = (DigitalZoneMode)Enum.Parse(typeof(DigitalZoneMode), value);
                    }
                    catch { _ZoneMode = DigitalZoneMode.NormallyOpen; }
                }
            }
            #endregion

            /// <summary>
            /// Filled only by the string constructor. A zone built from an id reports Closed, the
            /// enum's zero value.
            /// </summary>
            private DigitalZonePhysicalState _CurrentPhysicalState;
            [WebPageDisplay(Editable = false, Text = "Zone physical state")]
            public string CurrentPhysicalState
            {
                get
                {
                    string ret_val = "ERR";
                    if (_CurrentPhysicalState == DigitalZonePhysicalState.Closed) ret_val = "Closed";
                    if (_CurrentPhysicalState == DigitalZonePhysicalState.Open) ret_val = "Opened";
                    return ret_val;
                }
            }

            /// <summary>
            /// A zone built from an id also reports Closed here, because only the string
            /// constructor sets this field.
            /// </summary>
            private DigitalZoneLogicalState _CurrentLogicalState;
            [WebPageDisplay(Editable = false, Text = "Zone logical state")]
            public string CurrentLogicalState
            {
                get
                {
                    string ret_val = "ERR";
                    if (_CurrentLogicalState == DigitalZoneLogicalState.Closed) ret_val = "Closed";
                    if (_CurrentLogicalState == DigitalZoneLogicalState.Open) ret_val = "Opened";
                    if (_CurrentLogicalState == DigitalZoneLogicalState.Unknown) ret_val = "Unknown";
                    return ret_val;
                }
            }

            private bool _OnOffGuard;

            [WebPageDisplay(Editable = true, Text = "On/off guard")]
            public bool OnOffGuard
            {
                get
                {
                    return this._OnOffGuard;
                }
                set
                {
                    this._OnOffGuard = value;
                }
            }

            /// <summary>
            /// The getter returns this instance itself, so edits made through GenZone are what
            /// ToString sends. The string constructor replaces it with a newly parsed instance.
            /// </summary>
            private GenericZone _GenZone = new GenericZone();
            [WebPageDisplay(Editable = true, Text = "Generic zone settings")]
            public GenericZone GenZone
            {
                get
                {
                    return _GenZone;
                }
                set
                {
                    _GenZone = value;
                }
            }

            public DigitalZone(byte id)
            {
                this.ID = id;
                this.GenZone.MessageText = string.Empty;
            }
            /// <summary>
            /// Layout after "DZONE": a two-hex-digit id, the shared GenericZone block, a
            /// normal-state digit, a two-hex-digit mode, a guard digit, a current physical-state
            /// digit and a current logical-state digit. The last two are read-only status and are
            /// never sent back.
            /// </summary>
            public DigitalZone(string msg)
            {
                byte pos = 5;
                // Two hex digits, matching the X2 id that ToString writes.
                this.ID = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                // GenericZone reads its block starting at pos and returns, through the out
                // argument, the index just after it. The same variable then continues with this
                // zone's own fields.
                this.GenZone = new GenericZone(msg, pos, out pos);
                bool boolVal = Convert.ToBoolean(msg[pos] - 48); pos++;
                this.NormalState = DigitalZone.BoolToPhysicalState(boolVal);
                byte byteVal = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                this._ZoneMode = DigitalZone.ByteToZoneMode(byteVal);
                this.OnOffGuard = Convert.ToBoolean(msg[pos] - 48); pos++;
                // '0' reads as Closed and any other character reads as Open, because only '0'
                // makes the subtraction zero.
                boolVal = Convert.ToBoolean(msg[pos] - 48); pos++;
                this._CurrentPhysicalState = BoolToPhysicalState(boolVal); 
                // The logical state is one decimal digit. 0 is Closed, 1 is Open, and anything
                // else is Unknown.
                byte b_val = Convert.ToByte(msg[pos] - 48); pos++;
                this._CurrentLogicalState = ByteToLogicalState(b_val);
            }
            /// <summary>
            /// The normal state sent is derived from the mode each time and is not taken from the
            /// parsed value. NormallyClosed sends 0, while NormallyOpen and Change send 1.
            /// </summary>
            public override string ToString()
            {
                string ret_val = "CONFSD";
                ret_val += ID.ToString("X2");
                // GenZone.ToString also rescales the shared block's stored filter time when it is
                // a millisecond value above 1000. Reading the zone after this call can therefore
                // show the new value.
                ret_val += this.GenZone.ToString();
                // Open is the starting value so that Change, which neither test below matches,
                // sends the same digit as NormallyOpen.
                this.NormalState = DigitalZonePhysicalState.Open;

                if (this._ZoneMode == DigitalZoneMode.NormallyClosed) this.NormalState = DigitalZonePhysicalState.Closed;
                if (this._ZoneMode == DigitalZoneMode.NormallyOpen) this.NormalState = DigitalZonePhysicalState.Open;
                ret_val += (DigitalZone.PhysicalStateToBool(this.NormalState) ? "1" : "0");
                // The mode is written as two hex digits, as the parser reads it.
                ret_val += ZoneModeToByte(this._ZoneMode).ToString("X2");
                ret_val += this._OnOffGuard ? "1" : "0";
                return ret_val;
            }
            /// <summary>
            /// Two decimal digits. With Count 8, ids 0 to 7 give "00" to "07", the same characters
            /// hex formatting would give.
            /// </summary>
            public static string Request(byte Id)
            {
                string ret_val = "CONFGD" + Id.ToString("00");
                return ret_val;
            }
        }

        #endregion

        #region Analog zone

        /// <summary>
        /// One of six analog zones. The id also selects the mode name through ZoneName, which pairs
        /// a low and a high threshold zone for each of three ADC names. Besides the shared
        /// GenericZone block, it holds the alarm and reactivation thresholds and the current
        /// voltage as raw device bytes, converted to volts with DEVIDE_RATIO only for display and
        /// input.
        /// </summary>
        public class AnalogZone
        {
            private enum AnalogZoneLogicalState
            {
                Closed = 0,
                Open,
                Unknown,
            }

            private enum ZoneName
            {
                ADC1_LowTreshold = 0,
                ADC1_HighTreshold = 1,
                ADC2_LowTreshold = 2,
                ADC2_HighTreshold = 3,
                ADC3_LowTreshold = 4,
                ADC3_HighTreshold = 5,
                Unknown = 6,
            }

            public const string Filter = "AZONE";
            public const byte Count = 6;

            #region Zone State

            private byte _ID;
            [WebPageDisplay(Editable = false, Text = "Internal number", Visible = false, IsInternalNumber = true)]
            public byte ID
            {
                get { return _ID; }
                set { _ID = value; }
            }

            [WebPageDisplay(Editable = false, Text = "Zone number")]
            public byte VisibleNumber
            {
                get { return (byte)(ID + 1); }
            }

            [WebPageDisplay(Editable = false, Text = "Setting type")]
            public string ParameterType
            {
                get
                {
                    string ret_val = "Analog zone";
                    return ret_val;
                }
            }

            [WebPageDisplay(Editable = false, Text = "Mode")]
            public string CurrZoneName
            {
                get
                {
                    // Enum.ToObject does not reject undefined numbers. An id above 6 is shown as
                    // its number, not as a name.
                    ZoneName eZoneName = ZoneName.Unknown;
                    eZoneName = (ZoneName)Enum.ToObject(typeof(ZoneName), _ID);
                    return eZoneName.ToString();
                }
            }
            #endregion

            #region Logical mode

            private static AnalogZoneLogicalState ByteToLogicalState(byte val)
            {
                AnalogZoneLogicalState ret_val = AnalogZoneLogicalState.Unknown;
                if (val == 0) ret_val = AnalogZoneLogicalState.Closed;
                if (val == 1) ret_val = AnalogZoneLogicalState.Open;
                if (val == 2) ret_val = AnalogZoneLogicalState.Unknown;
                return ret_val;
            }

            private AnalogZoneLogicalState _CurrentLogicalState;
            [WebPageDisplay(Editable = false, Text = "Zone logical state")]
            public string CurrentLogicalState
            {
                get
                {
                    string ret_val = "ERR";
                    if (_CurrentLogicalState == AnalogZoneLogicalState.Closed) ret_val = "Closed";
                    if (_CurrentLogicalState == AnalogZoneLogicalState.Open) ret_val = "Opened";
                    if (_CurrentLogicalState == AnalogZoneLogicalState.Unknown) ret_val = "Unknown";
                    return ret_val;
                }
            }
            #endregion

            #region Tresholds

            /// <summary>
            /// Raw device byte. AlarmTreshold converts it to volts for the page and back on input,
            /// and ToString sends the byte itself.
            /// </summary>
            private byte alarmTreshold;
            [WebPageDisplay(Editable = true, Text = "Alarm treshold (V)")]
            public string AlarmTreshold
            {
                get
                {
                    // "00.00" pads to two integer digits, so 9.97 V shows as "09.97". The decimal
                    // separator comes from the current culture, which is also the culture
                    // float.Parse uses in the setter.
                    return AnalogZone.ByteToVoltage(alarmTreshold).ToString("00.00");
                }
                set
                {
                    float outFloat = 0;
                    // float.Parse uses the current culture, so the decimal separator the page must
                    // send depends on the server's culture. Unparseable text stores 10 V.
                    try { outFloat = float.Parse(value); }
                    catch { outFloat = 10; }
                    // "12.5" stores 163 (12.5 / 0.07667 ≈ 163.04), which the getter shows as
                    // "12.50". "25" gives 326, which is clamped to 255 and shown as "19.55".
                    this.alarmTreshold = VoltageToByte(outFloat);
                }
            }
            private byte reactivateTreshold;
            [WebPageDisplay(Editable = true, Text = "Activation treshold (V)")]
            public string ReactivateTreshold
            {
                get
                {
                    return AnalogZone.ByteToVoltage(reactivateTreshold).ToString("00.00");
                }
                set
                {
                    float outFloat = 0;
                    try { outFloat = float.Parse(value); }
                    catch { outFloat = 10; }
                    // Parsed and converted the same way as the alarm threshold, including the 10 V
                    // fallback, which stores 130.
                    this.reactivateTreshold = VoltageToByte(outFloat);

                }
            }

            /// <summary>
            /// Set only by the string constructor from the reply. ToString never sends it.
            /// </summary>
            private byte physicalState;
            /// <summary>
            /// Has no WebPageDisplay attribute. PhysicalStateString below is the formatted view of
            /// the same byte.
            /// </summary>
            public float PhysicalState
            {
                get
                {
                    return ByteToVoltage(physicalState);
                }
            }

            [WebPageDisplay(Editable = false, Text = "Current voltage (V)")]
            public string PhysicalStateString
            {
                get
                {
                    return AnalogZone.ByteToVoltage(physicalState).ToString("00.00");
                }
            }
            #endregion

            #region Treshold conversion

            /// <summary>
            /// One device step equals about 0.0767 V. A byte of 130 reads as about 9.97 V, and the
            /// top byte of 255 is about 19.55 V.
            /// </summary>
            private static double DEVIDE_RATIO = 0.07666666666666601;

            /// <summary>
            /// Truncates and does not round, then clamps to 255. For example, 10 V / 0.07667 ≈
            /// 130.4 gives 130, which reads back as about 9.97 V, so a value can change slightly
            /// after a save.
            /// </summary>
            private static byte VoltageToByte(float voltage)
            {
                ushort iTemp  = (ushort)(voltage / DEVIDE_RATIO);
                byte res = 0;
                if (iTemp > 255)
                {
                    res = 255;
                }
                else
                {
                    res = (byte)iTemp;
                }
                return res;

            }

            private static float ByteToVoltage(byte dev_value)
            {
                return (float)(dev_value * DEVIDE_RATIO);
            }
            #endregion

            private GenericZone _GenZone = new GenericZone();
            [WebPageDisplay(Editable = true, Text = "Generic zone settings")]
            public GenericZone GenZone
            { 
                get
                {
                    return _GenZone;
                }
                set
                {
                    this._GenZone = value;
                }
            }

            public AnalogZone(byte id) 
            {
                _ID = id;
                _GenZone.MessageText = string.Empty;
            }
            /// <summary>
            /// Layout after "AZONE": a two-hex-digit id, the GenericZone block, the current voltage
            /// byte, one logical-state digit, then the alarm and reactivation threshold bytes in
            /// hex. Only the id, the GenericZone block and the two thresholds are sent back.
            /// </summary>
            public AnalogZone(string msg)
            {
                byte pos = 5;
                // Read as hex here, while Request writes the id in decimal. The two forms agree
                // for ids 0 to 5.
                this._ID = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                this._GenZone = new GenericZone(msg, pos, out pos);
                // In this layout the current voltage comes before the logical state, as one raw
                // byte on the same scale as the thresholds.
                this.physicalState = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                // One decimal digit. A digit above 2 reads as Unknown.
                byte b_val = Convert.ToByte(msg[pos] - 48); pos++;
                this._CurrentLogicalState = AnalogZone.ByteToLogicalState(b_val);
                // The thresholds are the last two bytes. They are stored raw, and only the
                // properties convert them to volts.
                this.alarmTreshold = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                this.reactivateTreshold = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
            }
            /// <summary>
            /// The thresholds go out as the stored bytes, not as the volts shown on the page, so
            /// values from a reply are sent back unchanged unless the page set them.
            /// </summary>
            public override string ToString()
            {
                string ret_val = "CONFSA";
                ret_val += _ID.ToString("X2");
                ret_val += this._GenZone.ToString();

                ret_val += this.alarmTreshold.ToString("X2");
                ret_val += this.reactivateTreshold.ToString("X2");
                return ret_val;
            }
            public static string Request(byte Id)
            {
                // Two decimal digits. With Count 6, ids 0 to 5 give "00" to "05".
                string ret_val = "CONFGA" + Id.ToString("00");
                return ret_val;
            }
        }
        #endregion

        #region Power zone

        /// <summary>
        /// The three power-supply zones: external power, low battery and empty battery, selected by
        /// id. Each holds the shared GenericZone block plus alarm and reactivation thresholds and a
        /// current voltage as raw bytes. The voltage scale for these bytes depends on the id,
        /// through VoltageToByte and ByteToVoltage.
        /// </summary>
        public class PowerZone
        {
            private enum PowerZoneLogicalState
            {
                Closed = 0,
                Open,
                Error,
            }

            private enum ZoneName
            {
                NoExPower = 0,
                LowBaterry = 1,
                EmptyBarrery = 2,
                Error = 3,
            };

            public const string Filter = "PZONE";
            public const byte Count = 3;

            #region Zone State

            private byte _ID;
            [WebPageDisplay(Editable = false, Text = "Internal number", Visible = false, IsInternalNumber = true)]
            public byte ID
            {
                get { return _ID; }
                set { _ID = value; }
            }

            [WebPageDisplay(Editable = false, Text = "Zone number")]
            public byte VisibleNumber
            {
                get { return (byte)(ID + 1); }
            }

            [WebPageDisplay(Editable = false, Text = "Setting type")]
            public string ParameterType
            {
                get
                {
                    string ret_val = "Power zone";
                    return ret_val;
                }
            }

            /// <summary>
            /// Id 0 is external power, 1 is low battery and 2 is empty battery. Other ids show as
            /// Error or as a number.
            /// </summary>
            [WebPageDisplay(Editable = false, Text = "Mode")]
            public string CurrZoneName
            {
                get
                {
                    ZoneName eZoneName = ZoneName.Error;
                    try
                    {
                        eZoneName = (ZoneName)Enum.ToObject(typeof(ZoneName), _ID);
                    }
                    catch { eZoneName = ZoneName.Error; }
                    return eZoneName.ToString();
                }
            }
            #endregion

            #region Logical mode

            private static PowerZoneLogicalState ByteToLogicalState(byte val)
            {
                PowerZoneLogicalState ret_val = PowerZoneLogicalState.Error;
                if (val == 0) ret_val = PowerZoneLogicalState.Closed;
                if (val == 1) ret_val = PowerZoneLogicalState.Open;
                if (val == 2) ret_val = PowerZoneLogicalState.Error;
                return ret_val;
            }

            private PowerZoneLogicalState _CurrentLogicalState;
            [WebPageDisplay(Editable = false, Text = "Zone logical state")]
            public string CurrentLogicalState
            {
                get
                {
                    string ret_val = "ERR";
                    if (_CurrentLogicalState == PowerZoneLogicalState.Closed) ret_val = "Closed";
                    if (_CurrentLogicalState == PowerZoneLogicalState.Open) ret_val = "Opened";
                    if (_CurrentLogicalState == PowerZoneLogicalState.Error) ret_val = "Error";
                    return ret_val;
                }
            }
            #endregion

            #region Tresholds

            private byte alarmTreshold;
            /// <summary>
            /// Stored as a raw device byte, scaled by the zone's own ratio on every read and write.
            /// </summary>
            private float AlarmTreshold
            {
                get
                {
                    return PowerZone.ByteToVoltage(alarmTreshold, _ID);
                }
                set
                { 
                    this.alarmTreshold = PowerZone.VoltageToByte(value, _ID);
                }
            }

            [WebPageDisplay(Editable = true, Text = "Alarm treshold (V)")]
            public string AlarmTresholdString
            {
                get
                {
                    // For zone 1, a stored byte of 185 shows as "03.70". The same byte in zone 0
                    // would show as "14.18".
                    return AlarmTreshold.ToString("00.00");
                }
                set
                {
                    float outFloat = 0;
                    try { outFloat = float.Parse(value); }
                    catch { outFloat = 10; }
                    // In zone 0, "12" gives 12 / 0.07667 ≈ 156.5, stored as 156 and shown back as
                    // "11.96". In zones 1 and 2 the same text gives 600, clamped to 255, which
                    // shows as "05.10".
                    this.AlarmTreshold = outFloat;
                }
            }

            private byte reactivateTreshold;
            private float ReactivateTreshold
            {
                get
                {
                    return PowerZone.ByteToVoltage(reactivateTreshold, _ID);
                }
                set
                {
                    this.reactivateTreshold = PowerZone.VoltageToByte(value, _ID);
                }
            }

            /// <summary>
            /// This label is the same as the alarm threshold's, but the property holds the
            /// reactivation threshold.
            /// </summary>
            [WebPageDisplay(Editable = true, Text = "Alarm treshold (V)")]
            public string ReactivateTresholdString
            {
                get
                {
                    return ReactivateTreshold.ToString("00.00");
                }
                set
                {
                    float outFloat = 0;
                    try { outFloat = float.Parse(value); }
                    catch { outFloat = 10; }
                    this.ReactivateTreshold = outFloat;
                }
            }

            private byte physicalState;
            private float PhysicalState
            {
                get
                {
                    return ByteToVoltage(physicalState, _ID);
                }
            }

            [WebPageDisplay(Editable = false, Text = "Current voltage (V)")]
            public string PhysicalStateString
            {
                get
                {
                    return PowerZone.ByteToVoltage(physicalState, _ID).ToString("00.00");
                }
            }
            #endregion

            #region Treshold conversion

            /// <summary>
            /// Zone 0 uses the input-voltage scale, about 0.0767 V per step. Zones 1 and 2 use 0.02
            /// V per step, so 3.7 V gives 185 and the top byte of 255 gives 5.1 V.
            /// </summary>
            private static double DEVIDE_RATIO_VIN = 0.07666666666666601;
            private static double DEVIDE_RATIO_VBAT = 0.0200;

            /// <summary>
            /// The scale is chosen by zone id, so ID must be set before a threshold is assigned.
            /// Setting a threshold while the id is still the default 0 encodes it on the input
            /// scale.
            /// </summary>
            private static byte VoltageToByte(float voltage, byte zone_id)
            {
                ushort iTemp = 0;
                if (zone_id == 0)
                {
                    iTemp = (ushort)(voltage / DEVIDE_RATIO_VIN);
                }
                else
                {
                    iTemp = (ushort)(voltage / DEVIDE_RATIO_VBAT);
                }

                byte res = 0;
                if (iTemp > 255)
                {
                    res = 255;
                }
                else
                {
                    res = (byte)iTemp;
                }
                return res;
            }

            private static float ByteToVoltage(byte dev_value, byte zone_id)
            {
                // Any id other than 0, including ids past Count, uses the battery scale.
                if (zone_id == 0)
                    return (float)(dev_value * DEVIDE_RATIO_VIN);
                else
                    return (float)(dev_value * DEVIDE_RATIO_VBAT);
            }

            #endregion

            private GenericZone _GenZone = new GenericZone();
            [WebPageDisplay(Editable = true, Text = "Generic zone settings")]
            public GenericZone GenZone
            {
                get
                {
                    return this._GenZone;
                }
                set
                {
                    this._GenZone = value;
                }
            }

            public PowerZone(byte id)
            {
                _ID = id;
                _GenZone.MessageText = string.Empty;
            }
            /// <summary>
            /// Same layout as the analog zone: id, GenericZone block, voltage byte, logical-state
            /// digit and two threshold bytes. A logical-state digit above 1 reads as Error.
            /// </summary>
            public PowerZone(string msg)
            {
                byte pos = 5;
                this._ID = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                this._GenZone = new GenericZone(msg, pos, out pos);
                this.physicalState = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                byte b_val = Convert.ToByte(msg[pos] - 48); pos++;
                this._CurrentLogicalState = PowerZone.ByteToLogicalState(b_val);                
                this.alarmTreshold = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                this.reactivateTreshold = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
            }
            /// <summary>
            /// No scale conversion happens on output. The bytes were already scaled when the
            /// thresholds were set, using the id held at that moment.
            /// </summary>
            public override string ToString()
            {
                string ret_val = "CONFSP";
                ret_val += _ID.ToString("X2");
                ret_val += this._GenZone.ToString();

                ret_val += this.alarmTreshold.ToString("X2");
                ret_val += this.reactivateTreshold.ToString("X2");
                return ret_val;
            }
            public static string Request(byte Id)
            {
                string ret_val = "CONFGP" + Id.ToString("00");
                return ret_val;
            }
        }
        #endregion

        #region Accelerometer zone

        /// <summary>
        /// The single accelerometer zone, holding only the shared GenericZone block. Its filter and
        /// command letters use a lower-case 'a', which keeps it apart from the analog zone's
        /// upper-case 'A' both in GetSettingType and in the command strings.
        /// </summary>
        public class AccelerometerZone
        {
            public const string Filter = "aZONE";
            public const byte Count = 1;

            private byte _ID;
            [WebPageDisplay(Editable = false, Text = "Internal number", Visible = false, IsInternalNumber = true)]
            public byte ID
            {
                get { return _ID; }
                set { _ID = value; }
            }

            [WebPageDisplay(Editable = false, Text = "Zone number")]
            public byte VisibleNumber
            {
                get { return (byte)(ID + 1); }
            }

            [WebPageDisplay(Editable = false, Text = "Setting type")]
            public string ParameterType
            {
                get
                {
                    string ret_val = "Accelerometer zone";
                    return ret_val;
                }
            }

            private GenericZone _GenZone = new GenericZone();
            [WebPageDisplay(Editable = true, Text = "Generic zone settings")]
            public GenericZone GenZone
            {
                get
                {
                    return this._GenZone;
                }
                set
                {
                    _GenZone = value;
                }
            }

            public AccelerometerZone(byte id)
            {
                _ID = id;
                _GenZone.MessageText = string.Empty;
            }
            /// <summary>
            /// Layout after "aZONE": a two-hex-digit id and the GenericZone block only.
            /// </summary>
            public AccelerometerZone(string msg) 
            {
                byte pos = 5;
                // Parsing stops after the GenericZone block, and any characters after it are
                // ignored.
                this._ID = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                this._GenZone = new GenericZone(msg, pos, out pos);
            }
            public override string ToString()
            {
                // "CONFSa" uses a lower-case letter. "CONFSA" is the analog zone's set command, so
                // the case must be kept.
                string ret_val = "CONFSa";
                ret_val += _ID.ToString("X2");
                ret_val += _GenZone.ToString();
                return ret_val;
            }
            public static string Request(byte Id)
            {
                // A lower-case 'a' again, which keeps this request apart from the analog zone's
                // "CONFGA".
                string ret_val = "CONFGa" + Id.ToString("00");
                return ret_val;
            }
        }
        #endregion

        #region Config command

        /// <summary>
        /// A write-only command that names one device, an iButton or a temperature sensor, by
        /// number. It has no parse constructor and no Request, and ToString builds the command from
        /// the two fields on each call.
        /// </summary>
        public class ConfigCommnad
        {
            public enum CommandType
            {
                IButton = 0,
                TempSensor,
            }
            CommandType DeviceCommnadType = CommandType.IButton;
            int DeviceId = 0;
            public ConfigCommnad(CommandType cmdType, int devId)
            {
                DeviceCommnadType = cmdType;
                DeviceId = devId;
            }
            /// <summary>
            /// Builds "CONFSC1" followed by "10" for an iButton or "01" for a temperature sensor,
            /// then the device id in hex. For example, sensor 1 gives "CONFSC10101".
            /// </summary>
            public override string ToString()
            {
                string ret_val = "CONFSC";
                ret_val += "1";
                // Any CommandType other than IButton, including a number cast to the enum, takes
                // the temperature-sensor branch.
                if (DeviceCommnadType == CommandType.IButton)
                {
                    ret_val += "1";
                    ret_val += "0";
                }
                else
                {
                    ret_val += "0";
                    ret_val += "1";
                }

                // X2 is a minimum width. Ids up to 255 give two digits, while a larger int gives
                // more, so 256 writes "100".
                ret_val += (DeviceId).ToString("X2");
                return ret_val;
            }
        }
        #endregion

        #region Temp zone

        /// <summary>
        /// The four temperature zones, a low and a high one for each of two sensors, as ZoneName
        /// names them by id. Besides the shared GenericZone block, they hold the current
        /// temperature and the alarm and reactivation thresholds as sign-and-magnitude bytes. These
        /// are converted by ByteToTemp and TempToByte, and TempSensor reuses ByteToTemp.
        /// </summary>
        public class TempZone
        {
            private enum TempZoneLogicalState
            {
                Closed = 0,
                Open,
                Unknown,
            }

            private enum ZoneName
            {
                LowTemp_1 = 0,
                HighTemp_1 = 1,
                LowTemp_2 = 2,
                HighTemp_2 = 3,
                Error
            }

            public const string Filter = "TZONE";
            public const byte Count = 4;

            #region Zone State

            private byte _ID;
            [WebPageDisplay(Editable = false, Text = "Internal number", Visible = false, IsInternalNumber = true)]
            public byte ID
            {
                get { return _ID; }
                set { _ID = value; }
            }

            [WebPageDisplay(Editable = false, Text = "Zone number")]
            public byte VisibleNumber
            {
                get { return (byte)(ID + 1); }
            }

            [WebPageDisplay(Editable = false, Text = "Setting type")]
            public string ParameterType
            {
                get
                {
                    string ret_val = "Temperature zone";
                    return ret_val;
                }
            }

            [WebPageDisplay(Editable = false, Text = "Mode")]
            public string CurrZoneName
            {
                get
                {
                    ZoneName eZoneName = ZoneName.Error;
                    try
                    {
                        // Ids 0 to 3 give the four zone names, id 4 matches Error by value, and
                        // higher ids show as numbers.
                        eZoneName = (ZoneName)Enum.ToObject(typeof(ZoneName), _ID);
                    }
                    catch { eZoneName = ZoneName.Error; }
                    return eZoneName.ToString();
                }
            }
            #endregion

            #region Logical mode

            /// <summary>
            /// As for the other zones, 0 is Closed and 1 is Open, and every other byte keeps the
            /// Unknown starting value.
            /// </summary>
            private static TempZoneLogicalState ByteToLogicalState(byte val)
            {
                TempZoneLogicalState ret_val = TempZoneLogicalState.Unknown;
                if (val == 0) ret_val = TempZoneLogicalState.Closed;
                if (val == 1) ret_val = TempZoneLogicalState.Open;
                if (val == 2) ret_val = TempZoneLogicalState.Unknown;
                return ret_val;
            }

            private TempZoneLogicalState _CurrentLogicalState;
            [WebPageDisplay(Editable = false, Text = "Zone logical state")]
            public string CurrentLogicalState
            {
                get
                {
                    string ret_val = "ERR";
                    if (_CurrentLogicalState == TempZoneLogicalState.Closed) ret_val = "Closed";
                    if (_CurrentLogicalState == TempZoneLogicalState.Open) ret_val = "Opened";
                    if (_CurrentLogicalState == TempZoneLogicalState.Unknown) ret_val = "Unknown";
                    return ret_val;
                }
            }
            #endregion

            #region Tresholds

            private byte alarmTreshold;
            public short AlarmTreshold
            {
                get
                {
                    return (TempZone.ByteToTemp(alarmTreshold));
                }
                set
                {
                    this.alarmTreshold = TempZone.TempToByte(value);
                }
            }

            [WebPageDisplay(Editable = true, Text = "Alarm treshold (°C)")]
            public string AlarmTresholdString
            {
                get
                {
                    return AlarmTreshold.ToString();
                }
                set
                {
                    // Unparseable or out-of-range text stores 10 °C.
                    short outShort = 0;
                    // short.Parse uses the current culture. Text outside -32768 to 32767, or text
                    // that is not a number, falls back to 10 °C, stored as 0x0A.
                    try { outShort = short.Parse(value); }
                    catch { outShort = 10; }
                    this.AlarmTreshold = outShort;
                }
            }

            private byte reactivateTreshold;
            public short ReactivateTreshold
            {
                get
                {
                    return (TempZone.ByteToTemp(reactivateTreshold));
                }
                set
                {
                    this.reactivateTreshold = TempZone.TempToByte(value);
                }
            }

            [WebPageDisplay(Editable = true, Text = "Activation treshold (°C)")]
            public string ReactivateTresholdString
            {
                get
                {
                    return ReactivateTreshold.ToString();
                }
                set
                {
                    short outShort = 0;
                    try { outShort = short.Parse(value); }
                    catch { outShort = 10; }
                    this.ReactivateTreshold = outShort;
                }
            }

            private byte physicalState;
            public short PhysicalState
            {
                get
                {
                    return TempZone.ByteToTemp(physicalState);
                }
            }

            [WebPageDisplay(Editable = false, Text = "Current temperature (°C)")]
            public string PhysicalStateString
            {
                get
                {
                    return PhysicalState.ToString();
                }
            }
            #endregion

            #region Treshold conversion

            /// <summary>
            /// Sign and magnitude, not two's complement. Bit 7 is the sign and the low seven bits
            /// are degrees. 0x85 is -5 and 0x05 is 5, giving a range of -127 to 127. 0x80 reads as
            /// 0.
            /// </summary>
            public static short ByteToTemp(byte value)
            {
                short ret_val = 0;
                ret_val = (short)(value & 0x7f);
                if ((value & 0x80) > 0) ret_val *= -1;
                return ret_val;
            }

            /// <summary>
            /// Inverse of ByteToTemp. -5 becomes 0x85. A positive value above 127 spills into bit 7
            /// and reads back negative, so 200 stores 0xC8, which reads as -72.
            /// </summary>
            private static byte TempToByte(short temp)
            {
                byte ret_val = 0;
                if (temp < 0)
                {
                    // Below -127 the magnitude also reaches bit 7: -130 gives 130, which is 0x82
                    // and reads back as -2.
                    ret_val = (byte)(temp * (-1));
                    ret_val |= 0x80;
                }
                else
                {
                    // The cast keeps only the low byte, so 300 stores 0x2C and reads back as 44.
                    ret_val = (byte)temp;
                }
                return ret_val;
            }

            #endregion

            private GenericZone _GenZone = new GenericZone();
            [WebPageDisplay(Editable = true, Text = "Generic zone settings")]
            public GenericZone GenZone
            {
                get
                {
                    return _GenZone;
                }
                set
                {
                    _GenZone = value;
                }
            }

            public TempZone(byte id)
            {
                _ID = id;
                _GenZone.MessageText = string.Empty;
            }
            /// <summary>
            /// Layout after "TZONE": id, GenericZone block, current temperature byte, logical-state
            /// digit, and the alarm and reactivation threshold bytes. The thresholds use the
            /// sign-and-magnitude form.
            /// </summary>
            public TempZone(string msg)
            {
                byte pos = 5;
                this._ID = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                this._GenZone = new GenericZone(msg, pos, out pos);
                this.physicalState = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                // '0' gives Closed and '1' gives Open. A character below '0' makes the subtraction
                // negative, and Convert.ToByte throws OverflowException for it.
                byte b_val = Convert.ToByte(msg[pos] - 48); pos++;
                this._CurrentLogicalState = ByteToLogicalState(b_val);
                // Threshold bytes are stored raw, and the properties decode them with ByteToTemp.
                this.alarmTreshold = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                this.reactivateTreshold = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
            }
            public override string ToString()
            {
                string ret_val = "CONFST";
                ret_val += _ID.ToString("X2");
                ret_val += this._GenZone.ToString();

                // The thresholds go out in the same sign-and-magnitude bytes the reply used, so -5
                // °C is sent as "85".
                ret_val += this.alarmTreshold.ToString("X2");
                ret_val += this.reactivateTreshold.ToString("X2");
                return ret_val;
            }
            public static string Request(byte Id)
            {
                string ret_val = "CONFGT" + Id.ToString("00");
                return ret_val;
            }
        }
        #endregion

        #region Signal zone

        /// <summary>
        /// The two signal-level zones, low signal and no signal by id, with thresholds in dBm held
        /// as device bytes. Unlike the other zones, this class has no VisibleNumber and no
        /// ParameterType property.
        /// </summary>
        public class SignalZone
        {
            private enum SignalZoneLogicalState
            {
                Closed = 0,
                Open,
                Unknown,
            }

            /// <summary>
            /// Id 0 is the low-signal zone and id 1 is the no-signal zone. Other ids show as Error
            /// or as a number.
            /// </summary>
            private enum ZoneName
            {
                LowSignal = 0,
                NoSignal = 1,
                Error
            }

            public const string Filter = "SZONE";
            public const byte Count = 2;

            #region Zone State

            private byte _ID;
            [WebPageDisplay(Editable = false, Text = "Internal number", Visible = false, IsInternalNumber = true)]
            public byte ID
            {
                get { return _ID; }
                set { _ID = value; }
            }

            [WebPageDisplay(Editable = false, Text = "Mode")]
            public string CurrZoneName
            {
                get
                {
                    ZoneName eZoneName = ZoneName.Error;
                    try
                    {
                        // Ids 0 and 1 give the two names, id 2 matches Error by value, and higher
                        // ids show as numbers.
                        eZoneName = (ZoneName)Enum.ToObject(typeof(ZoneName), _ID);
                    }
                    catch { eZoneName = ZoneName.Error; }
                    return eZoneName.ToString();
                }
            }
            #endregion

            #region Logical mode

            /// <summary>
            /// 0 is Closed and 1 is Open, and every other byte keeps the Unknown starting value.
            /// </summary>
            private static SignalZoneLogicalState ByteToLogicalState(byte val)
            {
                SignalZoneLogicalState ret_val = SignalZoneLogicalState.Unknown;
                if (val == 0) ret_val = SignalZoneLogicalState.Closed;
                if (val == 1) ret_val = SignalZoneLogicalState.Open;
                if (val == 2) ret_val = SignalZoneLogicalState.Unknown;
                return ret_val;
            }

            private SignalZoneLogicalState _CurrentLogicalState;
            [WebPageDisplay(Editable = false, Text = "Zone logical state")]
            public string CurrentLogicalState
            {
                get
                {
                    string ret_val = "ERR";
                    if (_CurrentLogicalState == SignalZoneLogicalState.Closed) ret_val = "Closed";
                    if (_CurrentLogicalState == SignalZoneLogicalState.Open) ret_val = "Opened";
                    if (_CurrentLogicalState == SignalZoneLogicalState.Unknown) ret_val = "Unknown";
                    return ret_val;
                }
            }
            #endregion

            #region Tresholds

            /// <summary>
            /// These default bytes correspond to -100 dBm for the alarm and -94 dBm for
            /// reactivation.
            /// </summary>
            private byte alarmTreshold=6;
            public short AlarmTreshold
            {
                get
                {
                    return (SignalZone.ByteToSignal(alarmTreshold));
                }
                set
                {
                    // -100 stores 6 and -94 stores 9, the same bytes as the field defaults.
                    this.alarmTreshold = SignalZone.SignalToByte(value);
                }
            }

            [WebPageDisplay(Editable = true, Text = "Alarm treshold (dbm)")]
            public string AlarmTresholdString
            {
                get
                {
                    return AlarmTreshold.ToString();
                }
                set
                {
                    short outShort = 0;
                    // Unparseable text gives 10, which SignalToByte treats as a magnitude: (112 -
                    // 10) / 2 = 51, which reads back as -10 dBm.
                    try { outShort = short.Parse(value); }
                    catch { outShort = 10; }
                    this.AlarmTreshold = outShort;
                }
            }

            private byte reactivateTreshold=9;
            public short ReactivateTreshold
            {
                get
                {
                    return (SignalZone.ByteToSignal(reactivateTreshold));
                }
                set
                {
                    this.reactivateTreshold = SignalZone.SignalToByte(value);
                }
            }

            [WebPageDisplay(Editable = true, Text = "Activation treshold (dbm)")]
            public string ReactivateTresholdString
            {
                get
                {
                    return ReactivateTreshold.ToString();
                }
                set
                {
                    short outShort = 0;
                    try { outShort = short.Parse(value); }
                    catch { outShort = 10; }
                    this.ReactivateTreshold = outShort;
                }
            }

            private byte physicalState;
            public short PhysicalState
            {
                get
                {
                    return SignalZone.ByteToSignal(physicalState);
                }
            }

            [WebPageDisplay(Editable = false, Text = "Current signal (dbm)")]
            public string PhysicalStateString
            {
                get
                {
                    return PhysicalState.ToString();
                }
            }
            #endregion

            #region Treshold conversion

            /// <summary>
            /// dBm = -(112 - 2 × byte). Byte 6 is -100 dBm, byte 9 is -94 dBm, and byte 0 is -112
            /// dBm.
            /// </summary>
            private static short ByteToSignal(byte value)
            {
                short ret_val = 0;
                // 0x70 is 112. Bytes above 56 make the result positive: 60 gives 112 - 120 = -8,
                // and the sign flip then returns +8.
                ret_val = (short)(0x70 - value * 2);
                ret_val *= (-1);
                return ret_val;
            }

            /// <summary>
            /// Uses the magnitude only, so +100 and -100 both give 6. Magnitudes above 112 clamp to
            /// byte 0. Odd magnitudes round toward the weaker signal: -101 gives 5, which reads
            /// back as -102.
            /// </summary>
            private static byte SignalToByte(short signal)
            {
                byte ret_val = 0;
                if (signal < 0) signal *= (-1);
                if (signal > 0x70) signal = 0x70;
                // A magnitude of 0 gives 56, the largest byte this method produces, which reads
                // back as 0 dBm.
                ret_val = (byte)((0x70 - signal) / 2);
                return ret_val;
            }

            #endregion

            private GenericZone _GenZone = new GenericZone();
            [WebPageDisplay(Editable = true, Text = "Generic zone settings")]
            public GenericZone GenZone
            {
                get
                {
                    return this._GenZone;
                }
                set
                {
                    this._GenZone = value;
                }
            }

            /// <summary>
            /// Keeps the default threshold bytes 6 and 9 from the field initializers. The string
            /// constructor replaces them with the reply's bytes.
            /// </summary>
            public SignalZone(byte id)
            {
                _ID = id;
                _GenZone.MessageText = string.Empty;
            }
            /// <summary>
            /// Same layout as the analog zone, after "SZONE". The signal and threshold bytes use
            /// the dBm formula above.
            /// </summary>
            public SignalZone(string msg) 
            {
                byte pos = 5;
                this._ID = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                this._GenZone = new GenericZone(msg, pos, out pos);
                // The current signal byte uses the same formula, so a byte of 10 shows as -92 dBm.
                this.physicalState = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                byte b_val = Convert.ToByte(msg[pos] - 48); pos++;
                this._CurrentLogicalState = SignalZone.ByteToLogicalState(b_val);
                this.alarmTreshold = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                this.reactivateTreshold = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
            }
            public override string ToString()
            {
                string ret_val = "CONFSS";
                ret_val += _ID.ToString("X2");
                ret_val += this._GenZone.ToString();

                // Sent as the raw bytes held, so -100 dBm goes out as "06".
                ret_val += this.alarmTreshold.ToString("X2");
                ret_val += this.reactivateTreshold.ToString("X2");
                return ret_val;
            }
            public static string Request(byte Id)
            {
                // Two decimal digits. With Count 2 the ids are "00" and "01".
                string ret_val = "CONFGS" + Id.ToString("00");
                return ret_val;
            }
        }
        #endregion

        #region Temp sensor

        /// <summary>
        /// One of two temperature sensors. Each is identified by an eight-byte code with an active
        /// flag, and also holds the last temperature the device reported, in the same
        /// sign-and-magnitude form as TempZone. The code is edited on the page as colon-separated
        /// hex and sent back with the flag, while the temperature is read only.
        /// </summary>
        public class TempSensor
        {
            public const byte TEMP_SENSOR_CODE_LENGHT = 8;
            public const byte Count = 2;
            public const string Filter = "TSENS";

            private byte _ID;
            private bool _CodeIsOn;

            [WebPageDisplay(Editable = false, Text = "Internal number", Visible = false, IsInternalNumber = true)]
            public byte ID
            {
                get { return _ID; }
                set { _ID = value; }
            }

            [WebPageDisplay(Editable = false, Text = "User number")]
            public byte VisibleNumber
            {
                get { return (byte)(ID + 1); }
            }

            [WebPageDisplay(Editable = false, Text = "Setting type")]
            public string ParameterType
            {
                get
                {
                    string ret_val = "Temperature sensor";
                    return ret_val;
                }
            }

            /// <summary>
            /// Always eight bytes. The Code setter copies into it or replaces it with a new zeroed
            /// array of the same length.
            /// </summary>
            private byte[] code = new byte[TEMP_SENSOR_CODE_LENGHT];
            public byte[] Code
            {
                get
                {
                    return code;
                }
                // An array of the right length is copied into the existing array, and the
                // reference is not kept. Any other length or null clears the code to zeros.
                set
                {
                    // Unlike Owner.IButton, this setter does not change CodeIsOn. The flag comes
                    // from the parsed digit or from CodeString.
                    if (value != null && value.Length == TEMP_SENSOR_CODE_LENGHT)
                        for (byte i = 0; i < TEMP_SENSOR_CODE_LENGHT; i++) code[i] = value[i];
                    else
                        code = new byte[TEMP_SENSOR_CODE_LENGHT];
                }
            }

            [WebPageDisplay(Editable = true, Text = "Code (XX: ... :XX) 8 bytes")]
            public string CodeString
            {
                get
                {
                    string ret_val = "";
                    // Each byte is two uppercase hex digits joined by ':', so a code starting with
                    // 1, 2 and 171 shows as "01:02:AB" followed by five more parts.
                    for (int i = 0; i < code.Length; i++)
                    {
                        if (i > 0) ret_val += ":";
                        ret_val += code[i].ToString("X2");
                    }
                    return ret_val;
                }
                // The text must have exactly eight parts split on ':'. With any other count, the
                // code is left unchanged and the sensor is marked inactive. A part that is not
                // valid hex is stored as 0, and the sensor is still marked active.
                set
                {
                    // принимаем строку вида XX:XX:XX:XX:XX:XX:XX:XX
                    string[] byteStrings = value.Split(':');
                    // Each part is parsed as hex regardless of letter case.
                    if (byteStrings.Length == TEMP_SENSOR_CODE_LENGHT)
                    {
                        for (int i = 0; i < byteStrings.Length; i++)
                        {
                            byte res = 0;
                            // On failure TryParse leaves res at 0. "1FF" overflows a byte, and
                            // HexNumber does not accept a "0x" prefix, so both store 0.
                            byte.TryParse(byteStrings[i], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out res);
                            code[i] = res;
                            this.CodeIsOn = true;
                        }
                    }
                    else this.CodeIsOn = false;

                }
            }

            [WebPageDisplay(Editable = false, Text = "Sensor is active")]
            public bool CodeIsOn
            {
                get
                {
                    return this._CodeIsOn;
                }
                set
                {
                    this._CodeIsOn = value;
                }
            }

            private byte lastTemp;
            public short LastTemp
            {
                get
                {
                    return TempZone.ByteToTemp(lastTemp);
                }
            }

            [WebPageDisplay(Editable = false, Text = "Last measured temperature")]
            public string LastTempString
            {
                get
                {
                    return LastTemp.ToString();
                }
            }
            public TempSensor(byte id)
            {
                this.ID = id;
            }
            /// <summary>
            /// Layout after "TSENS": a two-hex-digit id, eight code bytes, the last temperature
            /// byte and an active digit. The temperature is not sent back.
            /// </summary>
            public TempSensor(string msg) 
            {
                byte pos = 5;
                this.ID = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                // An eight-byte array passes the setter and copies zeros into the existing code
                // array. The loop below then fills that same array through the getter.
                this.Code = new byte[Tracker_v1.TempSensor.TEMP_SENSOR_CODE_LENGHT];
                for (byte i = 0; i < Tracker_v1.TempSensor.TEMP_SENSOR_CODE_LENGHT; i++)
                {
                    this.Code[i] = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                }
                // Uses the same sign-and-magnitude form as temperature zones, and is decoded
                // through TempZone.ByteToTemp.
                this.lastTemp = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                this.CodeIsOn = Convert.ToBoolean(msg[pos] - 48); pos++;
            }
            public override string ToString()
            {
                // "CONFSs" uses a lower-case letter, while "CONFSS" is the signal zone's set
                // command. The code has no length prefix because it is always sixteen hex digits.
                string ret_val = "CONFSs";
                ret_val += this.ID.ToString("X2");
                for (byte i = 0; i < Tracker_v1.TempSensor.TEMP_SENSOR_CODE_LENGHT; i++)
                {
                    ret_val += this.Code[i].ToString("X2");
                }
                ret_val += this.CodeIsOn ? "1" : "0";
                return ret_val;
            }
            public static string Request(byte Id)
            {
                // A lower-case 's' again, as in ToString, which keeps this request apart from the
                // signal zone's "CONFGS".
                string ret_val = "CONFGs" + Id.ToString("00");
                return ret_val;
            }
        }
        #endregion

        #region GPRS

        /// <summary>
        /// The single GPRS configuration: an access point name, an HTTP server name, a domain and a
        /// TCP server address of four or six bytes. Its reply and commands carry no id. ToString
        /// writes every field back, cutting each text to its limit and sending characters as
        /// single-byte codes, not table codes.
        /// </summary>
        public class Gprs
        {
            public const string Filter = "GPRS";

            private byte _ID;
            [WebPageDisplay(Editable = false, Text = "Internal number", Visible = false, IsInternalNumber = true)]
            public byte ID
            {
                get { return _ID; }
                set { _ID = value; }
            }

            [WebPageDisplay(Editable = false, Text = "Setting type")]
            public string ParameterType
            {
                get
                {
                    string ret_val = "GPRS configuration";
                    return ret_val;
                }
            }

            [WebPageDisplay(Editable = true, Text = "Access point name")]
            public string AccessPoint
            {
                get
                {
                    return _AccessPoint;
                }
                set
                {
                    _AccessPoint = value;
                }
            }

            string _AccessPoint = "";

            [WebPageDisplay(Editable = true, Text = "HTTP server name")]
            public string HttpAddress
            {
                get
                {
                    return _HttpAddress;
                }
                set
                {
                    _HttpAddress = value;
                }
            }

            string _HttpAddress = "";

            [WebPageDisplay(Editable = true, Text = "HTTP domain name")]
            public string Domain
            {
                get
                {
                    return _Domain;
                }
                set
                {
                    _Domain = value;
                }
            }

            string _Domain = "";

            public bool IpV6
            {
                get
                {
                    return _IpV6;
                }
                set
                {
                    _IpV6 = value;
                }
            }

            bool _IpV6 = false;

            /// <summary>
            /// ToString and the parser index six entries, so an array assigned here needs at least
            /// six. GprsIpString writes into whichever array is held.
            /// </summary>
            public byte[] GprsIp
            {
                get
                {
                    return _GprsIp;
                }
                set
                {
                    _GprsIp = value;
                }
            }

            [WebPageDisplay(Editable = true, Text = "TCP server address")]
            public string GprsIpString
            {
                // The page shows each byte in decimal, padded to three digits and joined with ':'.
                // For example, 192, 168, 1 and 1 show as "192:168:001:001". Four parts are shown,
                // or six when IpV6 is set.
                get
                {
                    string ret_val = "";
                    int cnt = 4;
                    if (_IpV6) cnt = 6;
                    for (int i = 0; i < cnt; i++)
                    {
                        if (i > 0) ret_val += ":";
                        ret_val += _GprsIp[i].ToString("000");
                    }
                    return ret_val;
                }
                // Spaces are removed and the text is split on ':'. Only four or six parts are
                // accepted; any other count leaves the address and the IpV6 flag unchanged. Parts
                // that do not parse as a decimal byte are stored as 0.
                set
                {
                    string temp_val = value.Replace(" ", "");
                    string[] numStrings = temp_val.Split(new char[] { ':' });
                    bool curr_IpV6 = false;
                    if (numStrings.Length == 6) curr_IpV6 = true;
                    // A five-part or three-part text matches neither count, so the address and the
                    // flag stay as they were.
                    if (numStrings.Length == 6 || numStrings.Length == 4)
                    {
                        int len = numStrings.Length;
                        for (int i = 0; i < len; i++)
                        {
                            byte res = 0;
                            byte.TryParse(numStrings[i], out res);
                            _GprsIp[i] = res;
                        }
                        // Switching from six parts to four leaves the last two bytes as they were.
                        // The page stops showing them, but ToString still sends them.
                        _IpV6 = curr_IpV6;
                    }
                }
            }

            /// <summary>
            /// Sized for the six-part form. A four-part address uses the first four entries.
            /// </summary>
            byte[] _GprsIp = new byte[6];

            /// <summary>
            /// The cast keeps only the low byte of ID, so 256 becomes 0.
            /// </summary>
            public Gprs(int ID)
            {
                this._ID = (byte)ID;
            }

            /// <summary>
            /// The filter "GPRS" is four characters long and there is no id field, so parsing
            /// starts at index 4. The three texts use ASCII mode, one byte per character. They are
            /// followed by an IPv6 digit and always six address bytes.
            /// </summary>
            public Gprs(string msg) 
            {
                // pos is a byte. With the 30-, 40- and 20-character limits the encoder applies, a
                // GPRS reply ends by index 203, inside that range.
                byte pos = 4;
                byte str_len = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                // ASCII mode turns each hex pair into the character with that code, so "41"
                // becomes 'A'.
                this._AccessPoint = DecodeSMSText(msg.Substring(pos, str_len * 2), str_len, true);
                pos += (byte)(str_len * 2);
                str_len = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                this._HttpAddress = DecodeSMSText(msg.Substring(pos, str_len * 2), str_len, true);
                pos += (byte)(str_len * 2);
                str_len = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                this._Domain = DecodeSMSText(msg.Substring(pos, str_len * 2), str_len, true);
                pos += (byte)(str_len * 2);
                this._IpV6 = Convert.ToBoolean(msg[pos] - 48); pos++;
                for (int i = 0; i < 6; i++)
                {
                    // Each of the six bytes is two hex digits here, unlike the padded decimal the
                    // page shows.
                    _GprsIp[i] = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                }
            }

            /// <summary>
            /// Texts are cut to 30, 40 and 20 characters, and each is preceded by its length in
            /// hex. All six address bytes are always sent, including the unused ones for a
            /// four-part address.
            /// </summary>
            public override string ToString()
            {
                string ret_val = "CONFSG";
                //AccessPoint(max30 normal lat number)
                var enc_res = EncodeSMSText(_AccessPoint, ACCESS_POINT_LEN, false, true);
                ret_val += enc_res.Length.ToString("X2");
                ret_val += enc_res.ConvertedText;
                //HttpAddress(max40 normal lat number)
                enc_res = EncodeSMSText(_HttpAddress, HTTP_ADDRESS_LEN, false, true);
                ret_val += enc_res.Length.ToString("X2");
                ret_val += enc_res.ConvertedText;
                //Domain(max20 normal lat number)
                enc_res = EncodeSMSText(_Domain, DOMAIN_LEN, false, true);
                ret_val += enc_res.Length.ToString("X2");
                ret_val += enc_res.ConvertedText;
                //IpV6
                ret_val += _IpV6 ? "1" : "0";
                //GprsIp
                for (int i = 0; i < 6; i++)
                {
                    // Sent in hex while the page shows decimal, so 192 goes out as "C0".
                    ret_val += _GprsIp[i].ToString("X2");
                }

                return ret_val;
            }
            public static string Request()
            {
                string ret_val = "CONFGG";
                return ret_val;
            }
        }
        #endregion

        #region File

        /// <summary>
        /// One of four files by id, each described by first, last and current sector numbers. It is
        /// read with CONFGF and written with a SETF command.
        /// </summary>
        public class File
        {
            private enum FileType
            {
                Test1 = 0,
                Test2 = 1,
                Log = 2,
                Buffer = 3,
            };

            public const string Filter = "FILE";
            public const byte Count = 4;

            private byte _ID;
            [WebPageDisplay(Editable = false, Text = "Internal number", Visible = false, IsInternalNumber = true)]
            public byte ID
            {
                get { return _ID; }
                set { _ID = value; }
            }

            [WebPageDisplay(Editable = false, Text = "File number")]
            public byte VisibleNumber
            {
                get { return (byte)(ID + 1); }
            }

            [WebPageDisplay(Editable = false, Text = "Setting type")]
            public string ParameterType
            {
                get
                {
                    string ret_val = "File on SD card";
                    return ret_val;
                }
            }

            private uint _FirstSector=0;
            public uint FirstSector
            {
                get
                {
                    return _FirstSector;
                }
                set
                {
                    _FirstSector = value;
                }
            }

            [WebPageDisplay(Editable = true, Text = "First sector")]
            public string FirstSectorString
            {
                get
                {
                    return _FirstSector.ToString();
                }
                set
                {
                    uint tmpVal = 0;
                    try
                    {
                        tmpVal = uint.Parse(value);
                    }
                    catch { }
                    // The empty catch leaves tmpVal at 0, so empty, negative or non-numeric text
                    // sets the sector to 0. The same rule holds for the last and current sector
                    // strings below.
                    _FirstSector = tmpVal;
                }
            }

            private uint _LastSector=0;
            public uint LastSector
            {
                get
                {
                    return _LastSector;
                }
                set
                {
                    _LastSector = value;
                }
            }

            [WebPageDisplay(Editable = true, Text = "Last sector")]
            public string LastSectorString
            {
                get
                {
                    return _LastSector.ToString();
                }
                set
                {
                    uint tmpVal = 0;
                    try
                    {
                        tmpVal = uint.Parse(value);
                    }
                    catch { }
                    _LastSector = tmpVal;
                }
            }

            private uint _CurrSector=0;
            public uint CurrSector
            {
                get
                {
                    return _CurrSector;
                }
                set
                {
                    _CurrSector = value;
                }
            }

            [WebPageDisplay(Editable = true, Text = "Current sector")]
            public string CurrentSectorString
            {
                get
                {
                    return _CurrSector.ToString();
                }
                set
                {
                    uint tmpVal = 0;
                    try
                    {
                        tmpVal = uint.Parse(value);
                    }
                    catch { }
                    _CurrSector = tmpVal;
                }
            }

            [WebPageDisplay(Editable = false, Text = "File type")]
            public string CurrentFileType
            {
                get
                {
                    // An id outside the enum is shown as its number.
                    FileType eFileType = FileType.Test1;
                    try
                    {
                        eFileType = (FileType)Enum.ToObject(typeof(FileType), _ID);
                    }
                    catch{}
                    return eFileType.ToString();
                }
            }

            /// <summary>
            /// The filter "FILE" takes indices 0 to 3. After it come a two-hex-digit id and three
            /// eight-hex-digit sector numbers: first, last and current. The message needs at least
            /// 30 characters.
            /// </summary>
            public File(string message)
            {
                // Every field has a fixed width, so fixed offsets work. After "FILE01", the digits
                // "00000010", "000000FF" and "00000020" give first, last and current sectors of
                // 16, 255 and 32.
                _ID = Convert.ToByte(message.Substring(4, 2), 16);
                _FirstSector = Convert.ToUInt32(message.Substring(6, 8), 16);
                _LastSector = Convert.ToUInt32(message.Substring(14, 8), 16);
                _CurrSector = Convert.ToUInt32(message.Substring(22, 8), 16);
            }

            /// <summary>
            /// Uses the "SETF" prefix and sends only the first and last sectors. The current sector
            /// is read but is never written by this method.
            /// </summary>
            public override string ToString()
            {
                string ret_val = "SETF" + _ID.ToString("X2");
                // X8 pads each sector to eight hex digits, the width the constructor reads, so 16
                // goes out as "00000010".
                ret_val += _FirstSector.ToString("X8");
                ret_val += _LastSector.ToString("X8");
                return ret_val;
            }
            /// <summary>
            /// Unlike the other requests, the id is formatted in hex.
            /// </summary>
            public static string Request(int id)
            {
                // With Count 4, ids 0 to 3 give "00" to "03", the same characters decimal
                // formatting would give.
                string str = "CONFGF" + id.ToString("X2");
                return str;
            }

        }
        #endregion

        #region Memory

        /// <summary>
        /// One 512-byte memory sector. The reply carries the whole sector in one message. Writing
        /// it back is split into chunks, one per ToString call, with NextByteId keeping the place
        /// between calls.
        /// </summary>
        public class Memory
        {
            /// <summary>
            /// Static, so a change applies to every Memory object, including one that is part way
            /// through its chunks.
            /// </summary>
            public static ushort WritingBufferSize = 50;
            /// <summary>
            /// The sector number as parsed. ToString repeats it at the start of every chunk.
            /// </summary>
            public UInt32 SectorId;
		    /// <summary>
		    /// Holds the sector as read. ToString sends from the same array, so bytes changed here
		    /// before sending are the ones written.
		    /// </summary>
		    public byte[] ReadingBuffer=new byte[512];
		    /// <summary>
		    /// Offset of the next byte to send. It starts at 0, and only ToString advances it.
		    /// </summary>
		    public ushort NextByteId=0;

            /// <summary>
            /// The sector id is eight hex digits after the four characters of "MEMO". It is
            /// followed by all 512 bytes as 1024 hex digits, so the message must be at least 1036
            /// characters long or the loop throws.
            /// </summary>
            public Memory(string message)
            {
                SectorId = Convert.ToUInt32(message.Substring(4, 8), 16);
			    for (int i=0; i<ReadingBuffer.Length; i++)
			    {
				    // Pair i starts at index 12 + 2i, so byte 511 is read from indices 1034 and
				    // 1035.
				    ReadingBuffer[i] = Convert.ToByte(message.Substring(12+i*2, 2), 16);
			    }
            }

            /// <summary>
            /// This method is stateful. Each call sends the next WritingBufferSize bytes of the
            /// sector and advances NextByteId. Once the whole buffer has been sent, it returns an
            /// empty string. With 512 bytes and chunks of 50, calls one to ten send 50 bytes each,
            /// call eleven sends the last 12, and call twelve returns empty. Call it until it
            /// returns empty, and reset NextByteId to send again.
            /// </summary>
            public override string ToString()
            {
                // Every chunk repeats the sector id and includes no offset within the sector, so a
                // chunk carries no position of its own.
                string str = "CONFSM" + SectorId.ToString("X8");
                // Checked before any data is added, so a call after the last chunk writes nothing.
                if (NextByteId<ReadingBuffer.Length)
                {
				    // The second condition stops the last chunk at the end of the buffer. With
				    // NextByteId at 500, only indices 500 to 511 are added.
				    for (int i=0; i<WritingBufferSize && NextByteId+i<ReadingBuffer.Length; i++)
				    {
					    str += ReadingBuffer[NextByteId+i].ToString("X2");
				    }
				    // NextByteId moves forward by the full chunk size even when the last chunk is
				    // shorter. It ends past the buffer length, which is what the check above uses
				    // to stop.
				    NextByteId+=WritingBufferSize;
			    }
			    else str=string.Empty;

                return str;
            }
            public static string Request(uint id)
            {
                // Eight hex digits, the same width the constructor uses to read the sector id.
                string str = "CONFGM" + id.ToString("X8");
                return str;
            }
            /// <summary>
            /// Four characters, and the fixed offsets in the constructor rely on that length.
            /// </summary>
            public static string Filter = "MEMO"; 
        }
        #endregion

        #region Reset


        /// <summary>
        /// Two hex digits per byte. Empty, odd-length or non-hex input returns null and does not
        /// throw.
        /// </summary>
        public static byte[] StringToByteArray(string code)
        {
            byte[] res = null;
            try
            {
                if (code.Length > 0 && (code.Length % 2) == 0)
                {
                    res = new byte[code.Length / 2];

                    for (byte i = 0; i < res.Length; i++)
                        {
                            // "0A1B" gives the two bytes 0x0A and 0x1B.
                            res[i] =
                            Convert.ToByte(code.Substring(i * 2, 2), 16);
                        }
                }
                else throw new Exception("bad string");
            }
            catch (Exception)
            {
                res = null;
            }
            return res;
        }

        /// <summary>
        /// Returns an empty string when the array length differs from expected_len. Otherwise it
        /// writes the first eight bytes as hex.
        /// </summary>
        public static string CodeToString(byte[] code, byte expected_len)
        {
            string ret_val = string.Empty;
            if (code.Length == expected_len)
            {
                for (int i = 0; i < 8; i++)
                {
                    ret_val += code[i].ToString("X2");
                }
            }
            return ret_val;
        }


        #endregion

        #region Reset




        /// <summary>
        /// Only a request string; this command has no fields to parse or write back.
        /// </summary>
        public class ResetRequestCmd
        {
            public static string Request()
            {
                string ret_val = "CONFSR";
                return ret_val;
            }
        }
        #endregion

        #region SW upd params

        /// <summary>
        /// Software update and settings-clear requests, with the wanted version and the update
        /// source. The source has one numbering in the enum and another on the wire, 2 to 4.
        /// SetUpdateSource translates it on input and ToString translates it on output.
        /// </summary>
        public class SwUpdateParams
        {
            private enum SwUpdateFrom
            {
                CSD = 0,
                GPRS,
                HTTP,
            };

            /// <summary>
            /// Names in declaration order: CSD, GPRS and HTTP. These are the exact texts
            /// UpdateSourceString accepts by name.
            /// </summary>
            public static string[] SwUpdateSources
            {
                get
                {
                    string[] names = Enum.GetNames(typeof(SwUpdateFrom));
                    return names;
                }
            }

            public static string Filter = "SWUPD";

            private byte _ID;
            [WebPageDisplay(Editable = false, Text = "Internal number", Visible = false, IsInternalNumber = true)]
            public byte ID
            {
                get { return _ID; }
                set { _ID = value; }
            }

            [WebPageDisplay(Editable = false, Text = "Setting type")]
            public string ParameterType
            {
                get
                {
                    string ret_val = "SW update parameters";
                    return ret_val;
                }
            }


            byte _ReqVersion=0;


            [WebPageDisplay(Editable = true, Text = "Requested SW version (0 is latest)")]
            public string ReqVersion
            {
                get
                {
                    return _ReqVersion.ToString();
                }
                set
                {
                    byte temp;
                    // TryParse failure leaves temp at 0, which the page label treats as the latest
                    // version.
                    byte.TryParse(value, out temp);
                    _ReqVersion = temp;
                }
            }


            SwUpdateFrom _UpdateSource = SwUpdateFrom.GPRS;

            private SwUpdateFrom UpdateSource
            {
                get
                {
                    return _UpdateSource;
                }
                set
                {
                    _UpdateSource = value;
                }
            }

            [WebPageDisplay(Editable = true, Text = "SW update source", ValuesEnumType=typeof(SwUpdateFrom))]
            public string UpdateSourceString
            {
                get
                {
                    return _UpdateSource.ToString();
                }
                // Unrecognised text selects HTTP, not the GPRS default used elsewhere.
                set
                {
                    SwUpdateFrom currUpdateSource=SwUpdateFrom.GPRS;
                    try
                    {
                        // Enum.Parse also accepts digit text. "1" selects GPRS by its enum number,
                        // and "7" stores an undefined value that ToString sends as "03".
                        currUpdateSource = (SwUpdateFrom)Enum.Parse(typeof(SwUpdateFrom), value);
                    }
                    catch { currUpdateSource = SwUpdateFrom.HTTP; }
                    _UpdateSource = currUpdateSource;
                }
            }

            private bool _SwUpdateRequested;
            [WebPageDisplay(Editable = true, Text = "SW update requested")]
            public bool SwUpdateRequested
            {
                get
                {
                    return this._SwUpdateRequested;
                }
                set
                {
                    this._SwUpdateRequested = value;
                }
            }

            private bool _EeepromClear;
            [WebPageDisplay(Editable = true, Text = "Clear settings requested")]
            public bool EeepromClear
            {
                get
                {
                    return this._EeepromClear;
                }
                set
                {
                    this._EeepromClear = value;
                }
            }            
            
            public SwUpdateParams(byte id) 
            {
                // Only the id is set. The source stays GPRS and the version stays 0, from the
                // field initializers.
                _ID = id;
            }
            /// <summary>
            /// Wire values 2, 3 and 4 select CSD, GPRS and HTTP. Values 0 and 1 leave the current
            /// source unchanged, which defaults to GPRS. Any other value selects GPRS.
            /// </summary>
            private void SetUpdateSource(byte updSource)
            {
                switch (updSource)
                {
                    case 0: break;
                    case 1: break;
                    case 2: _UpdateSource = SwUpdateFrom.CSD; break;
                    case 3: _UpdateSource = SwUpdateFrom.GPRS; break;
                    case 4: _UpdateSource = SwUpdateFrom.HTTP; break;
                    default: _UpdateSource = SwUpdateFrom.GPRS; break;
                }
            }
            /// <summary>
            /// Layout after "SWUPD": a two-hex-digit requested version, a two-hex-digit source
            /// code, then the update-requested and clear-settings digits.
            /// </summary>
            public SwUpdateParams(string msg) 
            {
                byte pos = 5;
                // The requested version is read as two hex digits and written back the same way,
                // so version 10 travels as "0A". The page shows and accepts it in decimal.
                this._ReqVersion = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                byte updSource = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                this.SetUpdateSource(updSource);
                this._SwUpdateRequested = Convert.ToBoolean(msg[pos] - 48); pos++;
                this._EeepromClear = Convert.ToBoolean(msg[pos] - 48); pos++;
            }
            /// <summary>
            /// The source is sent with the same wire numbers: CSD "02", GPRS "03" and HTTP "04".
            /// </summary>
            public override string ToString()
            {
                string ret_val = "CONFSU";
                ret_val += this._ReqVersion.ToString("X2");
                switch (this._UpdateSource)
                {
                    case SwUpdateFrom.CSD: ret_val += "02"; break;
                    case SwUpdateFrom.GPRS: ret_val += "03"; break;
                    case SwUpdateFrom.HTTP: ret_val += "04"; break;
                    // Reached only by an undefined value, which can be stored by giving digit text
                    // to UpdateSourceString. It is sent as GPRS.
                    default: ret_val += "03"; break;
                }
                ret_val += this._SwUpdateRequested ? "1" : "0";
                ret_val += this._EeepromClear ? "1" : "0";
                return ret_val;
            }
            public static string Request()
            {
                string ret_val = "CONFGU";
                return ret_val;
            }
        }
        #endregion

        #region Exit

        /// <summary>
        /// One of six outputs, whose hardware name comes from the id through ExitHwType. Each has a
        /// name, a mode, a work time and an inverted flag, parsed from an EXIT reply and written
        /// back as a CONFSe command.
        /// </summary>
        public class Exit
        {
            private enum ExitHwType
            {
                RL1 = 0,
                RL2,
                OD1,
                OD2,
                OD3,
                OD4
            };

            private enum ExitMode
            {
                Siren = 0,
                Blocking,
                LED,
                User,
                Alarm,
            };

            public const byte Count = 6;

            private byte _ID;
            [WebPageDisplay(Editable = false, Text = "Internal number", Visible = false, IsInternalNumber = true)]
            public byte ID
            {
                get { return _ID; }
                set { _ID = value; }
            }

            [WebPageDisplay(Editable = false, Text = "Exit number")]
            public byte VisibleNumber
            {
                get { return (byte)(ID + 1); }
            }

            [WebPageDisplay(Editable = false, Text = "Setting type")]
            public string ParameterType
            {
                get
                {
                    string ret_val = "Exit";
                    return ret_val;
                }
            }

            /// <summary>
            /// RL1, RL2 and OD1 to OD4 in id order, the same list HwType picks from.
            /// </summary>
            public static string[] ExitTypes
            {
                get
                {
                    string[] names = Enum.GetNames(typeof(ExitHwType));
                    return names;
                }
            }

            /// <summary>
            /// Names in enum order. ModeToByte sends each one's position, so Siren goes out as "00"
            /// and Alarm as "04".
            /// </summary>
            public static string[] ExitModes
            {
                get
                {
                    string[] names = Enum.GetNames(typeof(ExitMode));
                    return names;
                }
            }

            string name = string.Empty;
            [WebPageDisplay(Editable = true, Text = "Exit name")]
            public string Name
            {
                get
                {
                    return name;
                }
                set
                {
                    if (value.Length >= 0)
                    {
                        // The same ten-character cut as owner names, so "Siren front", which is
                        // eleven characters, is stored as "Siren fron".
                        if (value.Length > NAME_LENGHT) name = value.Substring(0, NAME_LENGHT); else name = value;
                    }
                    else { name = "Exit " + this._ID.ToString(); }
                }
            }

            private static byte ModeToByte(ExitMode mode)
            {
                return (byte)mode;
            }

            /// <summary>
            /// Casting a byte to an enum does not check the range, so a mode above 4 is kept and
            /// shown as its number.
            /// </summary>
            private static ExitMode ByteToMode(byte val)
            {
                ExitMode ret_val = ExitMode.Siren;
                try
                {
                    ret_val = (ExitMode)val;
                }
                catch { }
                return ret_val;
            }

            ExitMode _Mode;

            [WebPageDisplay(Editable = true, Text = "Mode", ValuesEnumType = typeof(ExitMode))]
            public string Mode
            {
                get
                {
                    return _Mode.ToString();
                }
                set
                {
                    // Enum.Parse throws on text that is not an exact mode name; nothing here
                    // catches it.
                    _Mode = (ExitMode)Enum.Parse(typeof(ExitMode), value);
                }
            }

            [WebPageDisplay(Editable = false, Text = "HW type")]
            public string HwType
            {
                get
                {
                    ExitHwType eExitHw = ExitHwType.OD4;
                    // The hardware type is taken from the exit id: ids 0 to 5 map to RL1 to OD4 in
                    // declaration order.
                    eExitHw = (ExitHwType)Enum.ToObject(typeof(ExitHwType), ID);
                    // An id above 5 shows as its number, because Enum.ToObject does not check the
                    // range.
                    return eExitHw.ToString();
                }
            }

            ushort _TotalTimeOfWork;
            
            public ushort TotalTimeOfWork
            {
                get
                {
                    return this._TotalTimeOfWork;
                }
                set
                {
                    this._TotalTimeOfWork = value;
                }
            }

            [WebPageDisplay(Editable = true, Text = "Time of work")]
            public string TotalTimeOfWorkString
            {
                get
                {
                    return TotalTimeOfWork.ToString();
                }
                set
                {
                    // Unparseable or out-of-range text stores 30.
                    try { TotalTimeOfWork = ushort.Parse(value); }
                    catch { TotalTimeOfWork = 30; }                        
                }
            }

            private bool _InitialState;

            [WebPageDisplay(Editable = true, Text = "Is inverted")]
            public bool InitialState
            {
                get
                {
                    return _InitialState;
                }
                set
                {
                    _InitialState = value;
                }
            }

            public static string Filter = "EXIT";


            public Exit(byte id)
            {
                // The name starts empty, the mode starts as Siren, the work time as 0, and the
                // output is not inverted. Unlike Owner, no default name is built from the id.
                this._ID = id;
            }

            /// <summary>
            /// The filter "EXIT" is four characters, so parsing starts at index 4. Layout: a
            /// two-hex-digit id, the name length and text, a two-hex-digit mode, a four-hex-digit
            /// work time and an inverted digit.
            /// </summary>
            public Exit(string msg) 
            {
                byte pos = 4;
                this._ID = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                byte str_len = Convert.ToByte(msg.Substring(pos, 2), 16); pos++; pos++;
                // Decoded in table mode and passed through the Name setter, so a name over ten
                // characters is cut here.
                this.Name = DecodeSMSText(msg.Substring(pos, str_len * 2), str_len, false);
                pos += (byte)(str_len * 2);
                this._Mode = ByteToMode(Convert.ToByte(msg.Substring(pos, 2), 16)); pos++; pos++;
                // Four hex digits read as an unsigned value, so "001E" gives 30.
                this.TotalTimeOfWork = Convert.ToUInt16(msg.Substring(pos, 4), 16); pos++; pos++; pos++; pos++;
                this._InitialState = Convert.ToBoolean(msg[pos] - 48); pos++;
            }

            /// <summary>
            /// Writes fields in the order the parsing constructor reads them, prefixed "CONFSe".
            /// </summary>
            public override string ToString()
            {
                string ret_val = "CONFSe";
                ret_val += _ID.ToString("X2");
                // The same encoding as owner names: a length prefix, then one table code per
                // character, at most ten characters.
                var code = EncodeSMSText(Name, NAME_LENGHT, false, false);
                ret_val += code.Length.ToString("X2");
                ret_val += code.ConvertedText;
                // Two hex digits of the enum number. On the parsing side, ByteToMode casts it
                // straight back.
                ret_val += ModeToByte(this._Mode).ToString("X2");
                ret_val += this.TotalTimeOfWork.ToString("X4");
                ret_val += this.InitialState ? "1" : "0";
                return ret_val;
            }
            public static string Request(byte Id)
            {
                // Two decimal digits. With Count 6, ids 0 to 5 give "00" to "05".
                string ret_val = "CONFGe" + Id.ToString("00");
                return ret_val;
            }
        }


        #endregion

    /// <summary>
    /// An empty string counts as digits only.
    /// </summary>
    public static bool OnlyDigitsInString(string xStr)
        {
            bool isOnlyDigits = true;
            // Compares with '0' and '9' directly, so only ASCII digits pass, and other Unicode
            // digit characters fail.
            for (byte i = 0; i < xStr.Length; i++) if (xStr[i] < '0' || xStr[i] > '9') 
                {
                    isOnlyDigits = false;
                    break;
                }

            return isOnlyDigits;
        }

#endregion

    #region SMS string codecs

    /// <summary>
    /// Characters are sent as their index in this table, two hex digits each. DecodeSMSText holds
    /// the same list in the same order, so any entry added, removed or moved here must be changed
    /// there in the same place, or every later character decodes to another one.
    /// </summary>
    public static EncodedText EncodeSMSText(string x_text, int maxLen, bool fillToEnd, bool asAscii)
        {
            Dictionary<string, byte> codesDictionary = new Dictionary<string, byte>();
            // num starts at 0 and rises by one per entry, so a character's code is its position.
            // Digits are 00 to 09, 'A' is 0A, 'a' is 24, '?' is 4B and the last entry is 8D, for
            // 142 codes in all.
            byte num = 0x00;
            codesDictionary.Add("0", num++);
            codesDictionary.Add("1", num++);
            codesDictionary.Add("2", num++);
            codesDictionary.Add("3", num++);
            codesDictionary.Add("4", num++);
            codesDictionary.Add("5", num++);
            codesDictionary.Add("6", num++);
            codesDictionary.Add("7", num++);
            codesDictionary.Add("8", num++);
            codesDictionary.Add("9", num++);
            codesDictionary.Add("A", num++);
            codesDictionary.Add("B", num++);
            codesDictionary.Add("C", num++);
            codesDictionary.Add("D", num++);
            codesDictionary.Add("E", num++);
            codesDictionary.Add("F", num++);
            codesDictionary.Add("G", num++);
            codesDictionary.Add("H", num++);
            codesDictionary.Add("I", num++);
            codesDictionary.Add("J", num++);
            codesDictionary.Add("K", num++);
            codesDictionary.Add("L", num++);
            codesDictionary.Add("M", num++);
            codesDictionary.Add("N", num++);
            codesDictionary.Add("O", num++);
            codesDictionary.Add("P", num++);
            codesDictionary.Add("Q", num++);
            codesDictionary.Add("R", num++);
            codesDictionary.Add("S", num++);
            codesDictionary.Add("T", num++);
            codesDictionary.Add("U", num++);
            codesDictionary.Add("V", num++);
            codesDictionary.Add("W", num++);
            codesDictionary.Add("X", num++);
            codesDictionary.Add("Y", num++);
            codesDictionary.Add("Z", num++);

            codesDictionary.Add("a", num++);
            codesDictionary.Add("b", num++);
            codesDictionary.Add("c", num++);
            codesDictionary.Add("d", num++);
            codesDictionary.Add("e", num++);
            codesDictionary.Add("f", num++);
            codesDictionary.Add("g", num++);
            codesDictionary.Add("h", num++);
            codesDictionary.Add("i", num++);

            codesDictionary.Add("j", num++);
            codesDictionary.Add("k", num++);
            codesDictionary.Add("l", num++);
            codesDictionary.Add("m", num++);
            codesDictionary.Add("n", num++);
            codesDictionary.Add("o", num++);
            codesDictionary.Add("p", num++);
            codesDictionary.Add("q", num++);
            codesDictionary.Add("r", num++);

            codesDictionary.Add("s", num++);
            codesDictionary.Add("t", num++);
            codesDictionary.Add("u", num++);
            codesDictionary.Add("v", num++);
            codesDictionary.Add("w", num++);
            codesDictionary.Add("x", num++);
            codesDictionary.Add("y", num++);
            codesDictionary.Add("z", num++);

            codesDictionary.Add("|", num++);
            codesDictionary.Add("\n", num++);
            codesDictionary.Add("\r", num++);
            codesDictionary.Add(" ", num++);
            codesDictionary.Add("!", num++);
            codesDictionary.Add("#", num++);
            codesDictionary.Add("*", num++);
            codesDictionary.Add("+", num++);
            codesDictionary.Add(",", num++);
            codesDictionary.Add("-", num++);

            codesDictionary.Add(".", num++);
            codesDictionary.Add(":", num++);
            codesDictionary.Add(";", num++);
            codesDictionary.Add("?", num++);

            codesDictionary.Add("А", num++);
            codesDictionary.Add("Б", num++);
            codesDictionary.Add("В", num++);

            codesDictionary.Add("Г", num++);
            codesDictionary.Add("Д", num++);
            codesDictionary.Add("Е", num++);

            codesDictionary.Add("Ж", num++);
            codesDictionary.Add("З", num++);
            codesDictionary.Add("И", num++);

            codesDictionary.Add("Й", num++);
            codesDictionary.Add("К", num++);
            codesDictionary.Add("Л", num++);

            codesDictionary.Add("М", num++);
            codesDictionary.Add("Н", num++);
            codesDictionary.Add("О", num++);

            codesDictionary.Add("П", num++);
            codesDictionary.Add("Р", num++);
            codesDictionary.Add("С", num++);

            codesDictionary.Add("Т", num++);
            codesDictionary.Add("У", num++);
            codesDictionary.Add("Ф", num++);

            codesDictionary.Add("Х", num++);
            codesDictionary.Add("Ц", num++);
            codesDictionary.Add("Ч", num++);

            codesDictionary.Add("Ш", num++);
            codesDictionary.Add("Щ", num++);
            codesDictionary.Add("Ъ", num++);

            codesDictionary.Add("Ы", num++);
            codesDictionary.Add("Ь", num++);
            codesDictionary.Add("Э", num++);

            codesDictionary.Add("Ю", num++);
            codesDictionary.Add("Я", num++);
            codesDictionary.Add("а", num++);

            codesDictionary.Add("б", num++);
            codesDictionary.Add("в", num++);
            codesDictionary.Add("г", num++);

            codesDictionary.Add("д", num++);
            codesDictionary.Add("е", num++);
            codesDictionary.Add("ж", num++);

            codesDictionary.Add("з", num++);
            codesDictionary.Add("и", num++);
            codesDictionary.Add("й", num++);

            codesDictionary.Add("к", num++);
            codesDictionary.Add("л", num++);
            codesDictionary.Add("м", num++);

            codesDictionary.Add("н", num++);
            codesDictionary.Add("о", num++);
            codesDictionary.Add("п", num++);

            codesDictionary.Add("р", num++);
            codesDictionary.Add("с", num++);
            codesDictionary.Add("т", num++);

            codesDictionary.Add("у", num++);
            codesDictionary.Add("ф", num++);
            codesDictionary.Add("х", num++);

            codesDictionary.Add("ц", num++);
            codesDictionary.Add("ч", num++);
            codesDictionary.Add("ш", num++);

            codesDictionary.Add("щ", num++);
            codesDictionary.Add("ъ", num++);
            codesDictionary.Add("ы", num++);

            codesDictionary.Add("ь", num++);
            codesDictionary.Add("э", num++);
            codesDictionary.Add("ю", num++);

            codesDictionary.Add("я", num++);
            codesDictionary.Add("ё", num++);
            codesDictionary.Add("Ё", num++);

            EncodedText encText = new EncodedText();

            // Length counts only the real characters sent, at most maxLen. The "QQ" padding from
            // fillToEnd is not counted, so a reader that uses the length prefix skips the padding.
            encText.Length = (byte)Math.Min(x_text.Length, maxLen);
            string result = string.Empty;

            // The loop always runs maxLen times so that fillToEnd can add the literal "QQ" for
            // each position past the text, giving 2 × maxLen characters. Without padding, those
            // positions add nothing. Characters beyond maxLen are dropped.
            for (int i = 0; i < maxLen; i++)
            {
                if (i < x_text.Length)
                {
                    // In table mode, a character missing from the table is sent as the code for
                    // "?". This is why text edited on the page can come back from the device with
                    // question marks in it.
                    if (asAscii == false)
                    {
                        // The lookup is per UTF-16 char, so a character outside the Basic
                        // Multilingual Plane, stored as two chars, becomes two '?' codes. Cyrillic
                        // letters that look like Latin ones, such as 'А', are separate keys with
                        // their own codes.
                        if (codesDictionary.ContainsKey(x_text[i].ToString()))
                        {
                            result += codesDictionary[x_text[i].ToString()].ToString("X2");
                        }
                        else result += codesDictionary["?"].ToString("X2");
                    }
                    else
                    {
                        // In ASCII mode, characters with codes above 255 do not fit in one byte
                        // and are sent as '?'.
                        int convVal = (Convert.ToInt16(x_text[i]));
                        // Convert.ToInt16 on the line above throws OverflowException for
                        // characters from U+8000 upward, before this check is reached.
                        if (convVal > 255) convVal = Convert.ToByte('?');
                        result += ((byte)convVal).ToString("X2");
                    }
                }
                else if (fillToEnd) result += "QQ";
            }

            encText.ConvertedText = result;

            return encText;
        }

        /// <summary>
        /// Reverses EncodeSMSText. It reads exactly maxLen pairs of hex digits, so x_text must hold
        /// at least 2 * maxLen characters. In table mode, a code past the end of the table throws.
        /// In ASCII mode, each byte becomes the character with that code.
        /// </summary>
        public static string DecodeSMSText(string x_text, int maxLen, bool isAscii)
        {
            string result = "";
            // The index equals the code, so decoding is a direct lookup. The table has 142
            // entries, codes 00 to 8D.
            System.Collections.ArrayList codesTable = new System.Collections.ArrayList();

            codesTable.Add("0");
            codesTable.Add("1");
            codesTable.Add("2");
            codesTable.Add("3");
            codesTable.Add("4");
            codesTable.Add("5");
            codesTable.Add("6");
            codesTable.Add("7");
            codesTable.Add("8");
            codesTable.Add("9");
            codesTable.Add("A");
            codesTable.Add("B");
            codesTable.Add("C");
            codesTable.Add("D");
            codesTable.Add("E");
            codesTable.Add("F");
            codesTable.Add("G");
            codesTable.Add("H");
            codesTable.Add("I");
            codesTable.Add("J");
            codesTable.Add("K");
            codesTable.Add("L");
            codesTable.Add("M");
            codesTable.Add("N");
            codesTable.Add("O");
            codesTable.Add("P");
            codesTable.Add("Q");
            codesTable.Add("R");
            codesTable.Add("S");
            codesTable.Add("T");
            codesTable.Add("U");
            codesTable.Add("V");
            codesTable.Add("W");
            codesTable.Add("X");
            codesTable.Add("Y");
            codesTable.Add("Z");

            codesTable.Add("a");
            codesTable.Add("b");
            codesTable.Add("c");
            codesTable.Add("d");
            codesTable.Add("e");
            codesTable.Add("f");
            codesTable.Add("g");
            codesTable.Add("h");
            codesTable.Add("i");

            codesTable.Add("j");
            codesTable.Add("k");
            codesTable.Add("l");
            codesTable.Add("m");
            codesTable.Add("n");
            codesTable.Add("o");
            codesTable.Add("p");
            codesTable.Add("q");
            codesTable.Add("r");

            codesTable.Add("s");
            codesTable.Add("t");
            codesTable.Add("u");
            codesTable.Add("v");
            codesTable.Add("w");
            codesTable.Add("x");
            codesTable.Add("y");
            codesTable.Add("z");

            codesTable.Add("|");
            codesTable.Add("\n");
            codesTable.Add("\r");
            codesTable.Add(" ");
            codesTable.Add("!");
            codesTable.Add("#");
            codesTable.Add("*");
            codesTable.Add("+");
            codesTable.Add(",");
            codesTable.Add("-");

            codesTable.Add(".");
            codesTable.Add(":");
            codesTable.Add(";");
            codesTable.Add("?");

            codesTable.Add("А");
            codesTable.Add("Б");
            codesTable.Add("В");

            codesTable.Add("Г");
            codesTable.Add("Д");
            codesTable.Add("Е");

            codesTable.Add("Ж");
            codesTable.Add("З");
            codesTable.Add("И");

            codesTable.Add("Й");
            codesTable.Add("К");
            codesTable.Add("Л");

            codesTable.Add("М");
            codesTable.Add("Н");
            codesTable.Add("О");

            codesTable.Add("П");
            codesTable.Add("Р");
            codesTable.Add("С");

            codesTable.Add("Т");
            codesTable.Add("У");
            codesTable.Add("Ф");

            codesTable.Add("Х");
            codesTable.Add("Ц");
            codesTable.Add("Ч");

            codesTable.Add("Ш");
            codesTable.Add("Щ");
            codesTable.Add("Ъ");

            codesTable.Add("Ы");
            codesTable.Add("Ь");
            codesTable.Add("Э");

            codesTable.Add("Ю");
            codesTable.Add("Я");
            codesTable.Add("а");

            codesTable.Add("б");
            codesTable.Add("в");
            codesTable.Add("г");

            codesTable.Add("д");
            codesTable.Add("е");
            codesTable.Add("ж");

            codesTable.Add("з");
            codesTable.Add("и");
            codesTable.Add("й");

            codesTable.Add("к");
            codesTable.Add("л");
            codesTable.Add("м");

            codesTable.Add("н");
            codesTable.Add("о");
            codesTable.Add("п");

            codesTable.Add("р");
            codesTable.Add("с");
            codesTable.Add("т");

            codesTable.Add("у");
            codesTable.Add("ф");
            codesTable.Add("х");

            codesTable.Add("ц");
            codesTable.Add("ч");
            codesTable.Add("ш");

            codesTable.Add("щ");
            codesTable.Add("ъ");
            codesTable.Add("ы");

            codesTable.Add("ь");
            codesTable.Add("э");
            codesTable.Add("ю");

            codesTable.Add("я");
            codesTable.Add("ё");
            codesTable.Add("Ё");

            // Reads maxLen pairs whatever they contain. Every caller in this class passes the
            // length from the reply's own prefix, not the field's limit.
            for (int i = 0; i < maxLen * 2; i += 2)
            {
                // "4B" gives 75, which is '?' in table mode and 'K' in ASCII mode.
                int decNum = Convert.ToInt16(x_text.Substring(i, 2), 16);
                if (isAscii == false)
                {
                    result += codesTable[decNum].ToString();
                }
                else
                {
                    // Codes 0 to 255 map to the characters U+0000 to U+00FF, which covers every
                    // byte EncodeSMSText sends in ASCII mode.
                    result += Convert.ToChar(decNum).ToString();
                }
            }
            return result;
        }



        #endregion

        /// <summary>
        /// Builds one read request for every slot of each type, using each type's Count. That is 48
        /// commands: 10 owners, 8 digital zones, 6 exits, 6 analog, 4 temperature, 2 sensors, 2
        /// signal, 1 accelerometer, 3 power and 4 files, plus GPRS and update parameters.
        /// </summary>
        public static List<string> GetAllReadCommands(ConfiguratorTypes type)
        {
	        // Commands come out grouped by type in the order of the loops below, with owners first
	        // and the GPRS and update-parameter requests last.
	        List<string> res=new  List<string>();

            for (byte i = 0; i < Owner.Count; i++)
            {
                res.Add(Owner.Request(i));
            }
            
            for (byte i = 0; i < DigitalZone.Count; i++)
            {
                res.Add(DigitalZone.Request(i));
            }

            for (byte i = 0; i < Exit.Count; i++)
            {
                res.Add(Exit.Request(i));
            }

            for (byte i = 0; i < AnalogZone.Count; i++)
            {
                res.Add(AnalogZone.Request(i));
            }

            for (byte i = 0; i < TempZone.Count; i++)
            {
                res.Add(TempZone.Request(i));
            }

            for (byte i = 0; i < TempSensor.Count; i++)
            {
                res.Add(Encoders.Tracker_v1.TempSensor.Request(i));
            }

            for (byte i = 0; i < SignalZone.Count; i++)
            {
                res.Add(Encoders.Tracker_v1.SignalZone.Request(i));
            }

            for (byte i = 0; i < AccelerometerZone.Count; i++)
            {
                res.Add(Encoders.Tracker_v1.AccelerometerZone.Request(i));
            }

            for (byte i = 0; i < PowerZone.Count; i++)
            {
                res.Add(Encoders.Tracker_v1.PowerZone.Request(i));
            }

            for (byte i = 0; i < File.Count; i++)
            {
                res.Add(Encoders.Tracker_v1.File.Request(i));
            }

            // GPRS and the update parameters have a single instance each, so their requests take
            // no id.
            res.Add(Encoders.Tracker_v1.Gprs.Request());
            res.Add(Encoders.Tracker_v1.SwUpdateParams.Request());

            return res;
        }


    }
}
