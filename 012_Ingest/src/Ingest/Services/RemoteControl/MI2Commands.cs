/*
 * Exposes a set of text commands that drive the ingest encoders, their profiles, batch recording
 * and capture, project files and matrix switcher plugins through the shared IIngestManager. Each
 * public method takes plain strings, ints or the Status enum and returns a text reply, which in
 * most cases starts with an "OK" or "ERR" line followed by detail lines joined with "\r\n".
 * Commands that name an encoder resolve it through GetEncoder. Commands that also take a profile
 * index go through GetProfile, which converts the caller's one-based number to a zero-based array
 * slot. The all-encoder commands loop over the per-encoder overloads and use isCommandSuccessful
 * to fold their replies into one summary "OK"/"ERR" header.
 */
using Engine;
using Engine.Encoding;
using Engine.ExternalDevice;
using Engine.Extensibility;
using Engine.Metadata;
using Engine.Settings;
using IngestCoreLib;
using MLIntegration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace Ingest.Services.RemoteControl
{
    /// <summary>
    /// Holds no state besides the manager reference, so every reply reflects the live encoder array
    /// at the moment of the call. Each public command carries DescriptionAttribute text on the
    /// method and on its parameters.
    /// </summary>
    public class MI2Commands
    {
        /// <summary>
        /// On/off switch value used by the Preview and Stream commands; Convert below produces it
        /// from text.
        /// </summary>
        public enum Status
        {
            On,
            Off
        }

        /// <summary>
        /// Injected once by the constructor and read by every command to reach encoders, settings,
        /// counters and project operations; a null manager makes any command fail with a
        /// NullReferenceException on first access.
        /// </summary>
        IIngestManager m_IngestManager = null;

        /// <summary>
        /// Parses the switch text case-insensitively, so "ON", "On" and "on" all give Status.On. A
        /// null argument fails inside ToLower with a NullReferenceException before any comparison.
        /// </summary>
        public static MI2Commands.Status Convert(string _status)
        {
            string str;

            // ToLower uses the current culture, which is why the comparison below only needs the
            // two lowercase literals.
            str = _status.ToLower();

            if (str == "on")
                return Status.On;
            if (str == "off")
                return Status.Off;

            // Any other text, including an empty string or "1", ends here with a plain Exception
            // that carries no message, so callers see only the exception type.
            throw new Exception();
        }

        /// <summary>
        /// Stores the manager without checking it; nothing else is initialised, so the instance is
        /// ready to take commands right away.
        /// </summary>
        public MI2Commands(IIngestManager mng)
        {
            this.m_IngestManager = mng;
        }

        /// <summary>
        /// Runs Start(name) for each encoder in array order and builds a combined reply. The first
        /// line summarises the whole batch and is followed by each encoder's own reply.
        /// </summary>
        [Description("Starts all encoders")]
        public string Start()
        {
            string response = string.Empty;
            // With an empty array the reply is the bare text "No encoders", with no OK/ERR header
            // and no trailing line break.
            if (this.m_IngestManager.Encoders.Length == 0)
            { response = "No encoders"; }
            else
            {
                // Starts true and only ever flips to false, so a single failing encoder is enough
                // to make the summary "ERR" even when every other encoder started.
                bool operationSuccess = true;
                foreach (IIngestEncoder encoder in this.m_IngestManager.Encoders)
                {
                    // The "\r\n" is appended before the check, so _result is never empty and
                    // isCommandSuccessful decides only on the "ERR" prefix.
                    string _result = Start(encoder.Name) + "\r\n";
                    if (!isCommandSuccessful(_result)) operationSuccess = false;
                    response += _result;
                }
                // The header is prepended after the loop because the outcome is only known once
                // every encoder has replied; for two encoders where the second fails, the reply is
                // "ERR", then the first's "OK ... started" lines, then the second's "ERR ..."
                // lines.
                response = (operationSuccess ? "OK\r\n" : "ERR\r\n") + response;
            }
            return response;
        }

        /// <summary>
        /// Same fan-out pattern as Start(), calling Stop(name) on every encoder and putting the
        /// summary header in front of the per-encoder replies.
        /// </summary>
        [Description("Stops all encoders")]
        public string Stop()
        {
            string response = string.Empty;
            if (this.m_IngestManager.Encoders.Length == 0)
            { response = "No encoders"; }
            else
            {
                bool operationSuccess = true;
                foreach (IIngestEncoder encoder in this.m_IngestManager.Encoders)
                {
                    string _result = Stop(encoder.Name) + "\r\n";
                    if (!isCommandSuccessful(_result)) operationSuccess = false;
                    response += _result;
                }
                response = (operationSuccess ? "OK\r\n" : "ERR\r\n") + response;
            }
            return response;
        }


        /// <summary>
        /// Fan-out over Split(name) for every encoder. It follows the same header rule as Start()
        /// and adds a short pause between encoders.
        /// </summary>
        [Description("Splits all encoders")]
        public string Split()
        {
            string response = string.Empty;

            if (this.m_IngestManager.Encoders.Length == 0)
            {
                response = "No encoders";
            }
            else
            {
                bool operationSuccess = true;
                foreach (IIngestEncoder encoder in this.m_IngestManager.Encoders)
                {
                    string _result = Split(encoder.Name) + "\r\n";
                    if (!isCommandSuccessful(_result)) operationSuccess = false;
                    response += _result;
                    // Waits 10 ms after each encoder's split, so the last encoder is split roughly
                    // 10 ms times its position after the first; with four encoders the calls span
                    // about 30 ms plus their own run time.
                    Thread.Sleep(10);
                }
                response = (operationSuccess ? "OK\r\n" : "ERR\r\n") + response;
            }

            return response;
        }

        [Description("Pauses all encoders")]
        public string Pause()
        {
            string response = string.Empty;

            if (this.m_IngestManager.Encoders.Length == 0)
            {
                response = "No encoders";
            }
            else
            {
                bool operationSuccess = true;
                foreach (IIngestEncoder encoder in this.m_IngestManager.Encoders)
                {
                    string _result = Pause(encoder.Name) + "\r\n";
                    if (!isCommandSuccessful(_result)) operationSuccess = false;
                    response += _result;
                }
                // Unlike the other fan-out commands, this reply has an extra empty line between
                // the summary header and the first per-encoder reply.
                response = (operationSuccess ? "OK\r\n" : "ERR\r\n") + "\r\n" + response;
            }

            return response;
        }

        /// <summary>
        /// Sets the Preview flag on every encoder without looking at their state. With no encoders
        /// the loop does nothing and the confirmation text is still returned.
        /// </summary>
        [Description("Enables or disables preview for all encoders")]
        public string Preview([Description("on/off")]Status _status)
        {
            // Maps Status.On to true and Status.Off to false; the reply below reports the
            // requested value, not one read back from the encoders.
            foreach (IIngestEncoder encoder in this.m_IngestManager.Encoders)
                encoder.Preview = (_status == MI2Commands.Status.On) ? true : false;

            return "Setting preview to " + _status.ToString();
        }

        /// <summary>
        /// Same pattern as Preview(Status) but for the Streaming flag, again with no OK/ERR header
        /// in the reply.
        /// </summary>
        [Description("Enables or disables streaming for all encoders")]
        public string Stream([Description("on/off")]Status _status)
        {
            foreach (IIngestEncoder encoder in this.m_IngestManager.Encoders)
                encoder.Streaming = (_status == MI2Commands.Status.On) ? true : false;

            return "Setting streaming to " + _status.ToString();
        }

        /// <summary>
        /// Builds a multi-line report per encoder: name and mode, state, start time while
        /// recording, video and audio information, streaming flag, signal status and last WebRTC
        /// error.
        /// </summary>
        [Description("Lists encoders")]
        public string List()
        {
            // Covers both a null array and an empty one, answering "OK" then "None" so a caller
            // can tell "no encoders" apart from a failure.
            if (this.m_IngestManager.Encoders != null && this.m_IngestManager.Encoders.Length > 0)
            {
                string str;

                str = "OK\r\n";

                // Array.ConvertAll runs the delegate once per encoder in array order, and
                // string.Join puts "\r\n" only between the encoder blocks, not after the last one.
                str += string.Join("\r\n", Array.ConvertAll(this.m_IngestManager.Encoders,
                    delegate(IIngestEncoder _encoder)
                    {
                        string streamingText;

                        streamingText = _encoder.Streaming ? "true" : "false";

                        // A source ID of 0 is treated as "no source", so the encoder's information
                        // text is replaced by a fixed message. The audio and video strings are
                        // swapped into video-first order when the report is assembled.
                        string str2 = (_encoder.EncoderPlugin.AudioSourceID != 0) ? _encoder.AudioInformationText : "Audio is not active";
                        string str3 = (_encoder.EncoderPlugin.VideoSourceID != 0) ? _encoder.VideoInformationText : "Video is not active";

                        // Prepared and Stopping are reported as Stopped so the caller only ever
                        // sees a settled state for an encoder that is not recording.
                        IngestCoreLib._MIEncoderState enc_state = _encoder.EncoderState;
                        if (enc_state == IngestCoreLib._MIEncoderState.ES_Prepared ||
                            enc_state == IngestCoreLib._MIEncoderState.ES_Stopping)
                        {
                            enc_state = _MIEncoderState.ES_Stopped;
                        }

                        // Remove(0, 3) strips the first three characters of the enum name, so
                        // ES_Runned is reported as "Runned" and ES_Stopped as "Stopped". The start
                        // time is added only for ES_Runned; otherwise the line ends in a bare ",
                        // ".
                        return _encoder.Name
                            + " " + _encoder.Mode
                            + ", " + enc_state.ToString().Remove(0, 3)
                            + ", " + ((enc_state == IngestCoreLib._MIEncoderState.ES_Runned) ? (_encoder.StartTime.ToShortDateString() + " " + _encoder.StartTime.ToLongTimeString()) : "")
                            + "\r\n" + str3
                            + "\r\n" + str2
                            + "\r\n" + streamingText
                            + "\r\n" + _encoder.VideoSignalStatus.ToString()
                            + "\r\n" + _encoder.LastWebRTCError.ToString();
                    }));
                str += "\r\n";

                return str;
            }
            else
                return "OK\r\nNone";

        }

        /// <summary>
        /// Lists one block per profile of the named encoder: its order number, compression name,
        /// duration, output file, compression state, file start time and overlay items.
        /// </summary>
        [Description("Lists all profiles of an encoder")]
        public string List([Description("encoder name")]string _encoderName)
        {
            string appendError = string.Empty;
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);

            if (encoder != null)
            {
                if (encoder.Profiles != null && encoder.Profiles.Length > 0)
                {
                    return "OK\r\n" + string.Join("\r\n",
                        Array.ConvertAll<IIngestProfile, string>(encoder.Profiles,
                            delegate(IIngestProfile _profile)
                            {
                                // Uses the profile's own compression state, not the encoder state,
                                // and collapses Prepared and Stopping into Stopped just as List()
                                // does for encoders.
                                _MIEncoderState compressionState = _profile.EncoderPluginCompression.CompressionState;
                                if (compressionState == IngestCoreLib._MIEncoderState.ES_Prepared ||
                                compressionState == IngestCoreLib._MIEncoderState.ES_Stopping)
                                {
                                    compressionState = _MIEncoderState.ES_Stopped;
                                }
                                // Statistics.Duration is passed to the TimeSpan tick constructor,
                                // so a value of 600,000,000 prints as "00:01:00". While no file
                                // has been created, the configured output filename is shown in its
                                // place.
                                string str = "Profile " + _profile.ProfileOrder.ToString() + " - " + _profile.Compression.Name
                                    + ",Duration " + new TimeSpan(_profile.Statistics.Duration).ToString()
                                    + "," + ((_profile.CreatedFilename == null) ? _profile.Settings.Output.Filename : _profile.CreatedFilename)
                                    + "," + compressionState.ToString().Remove(0, 3)
                                    + "," + ((compressionState == IngestCoreLib._MIEncoderState.ES_Runned) ? (_profile.FileStartTime.ToShortDateString() + " " + _profile.FileStartTime.ToLongTimeString()) : "");
                                // Looks up one filter by the fixed ID string and casts it directly
                                // to OverlayFilterSettings below. A filter registered under that
                                // ID with another type would throw InvalidCastException and abort
                                // the whole listing.
                                Engine.Settings.IFilterSetting filterById = _profile.FilterSettings.GetFilter("4125444001");

                                // The ternary only avoids casting a null; a missing filter leaves
                                // overlayFilterSettings null and sends the profile to the "No
                                // overlays configured" branch.
                                OverlayFilterSettings overlayFilterSettings = filterById == null ? null : (OverlayFilterSettings)filterById;


                                str += "\r\n";
                                // Each overlay item goes on its own line after a blank separator
                                // line, using the item's own ToString text.
                                if (overlayFilterSettings != null && overlayFilterSettings.OverlayItems.Count > 0)
                                {
                                    for (int i = 0; i < overlayFilterSettings.OverlayItems.Count; i++)
                                    {
                                        str = str + "\r\n" + overlayFilterSettings.OverlayItems[i].ToString();
                                    }
                                }
                                else
                                {
                                    str += "No overlays configured";
                                }
                                return str;
                            })) + "\r\n";
                }
                else
                {
                    return "OK\r\nNo profiles";
                }
            }
            else
            {
                return "ERR\r\n" + appendError;
            }
        }

        /// <summary>
        /// Renames an encoder only when the new name is not already taken. The check uses the same
        /// exact, case-sensitive match as every other lookup, so "Cam1" and "cam1" count as
        /// different names.
        /// </summary>
        [Description("Rename an encoder")]
        public string Rename([Description("encoder name")]string _oldEncoderName, [Description("new name")]string _newEncoderName)
        {
            string appendError = string.Empty;
            IIngestEncoder encoder = GetEncoder(_oldEncoderName, ref appendError);

            if (encoder != null)
            {
                // Uses the overload without an error string so that finding no clash adds no
                // "Encoder could not be found" text to the reply.
                IIngestEncoder other = GetEncoder(_newEncoderName);
                if (other != null)
                    appendError = "New encoder name already exist!\r\n" + appendError;
                else
                {
                    encoder.Name = _newEncoderName;
                    appendError = "OK\r\n" + appendError;
                }
            }
            else
                appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Runs the named encoder as a whole once it is found and has at least one profile. The
        /// same reply layout is used by Stop, Split and the timed variants.
        /// </summary>
        [Description("Starts all profiles of an encoder")]
        public string Start([Description("encoder name")]string _encoderName)
        {
            string appendError = string.Empty;
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);

            if (encoder != null)
            {
                if (encoder.Profiles != null && encoder.Profiles.Length > 0)
                {
                    // At encoder level any return value other than 1 is reported as started and
                    // exactly 1 as a scheduling failure. The profile-level Start below reads the
                    // same value the other way round.
                    if (encoder.Run() != 1)
                    {
                        appendError = "OK\r\n" + String.Format("{0} started", _encoderName);
                    }
                    else
                    {
                        appendError = "ERR\r\n" + String.Format("Profile of {0} could not be scheduled", _encoderName);
                    }
                }
                else
                {
                    appendError = "ERR\r\n" + String.Format("{0} has no profiles", _encoderName);
                }
            }
            else
                appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Stops the named encoder as a whole. It reads the return code the same way as
        /// Start(name), where any value other than 1 counts as success.
        /// </summary>
        [Description("Stops all profiles of  an encoder")]
        public string Stop([Description("encoder name")]string _encoderName)
        {
            string appendError = string.Empty;
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);

            if (encoder != null)
            {
                if (encoder.Profiles != null && encoder.Profiles.Length > 0)
                {
                    // The wording "stopped" confirms only that the call returned a value other
                    // than 1, not that the encoder state has already changed.
                    if (encoder.Stop() != 1)
                    {
                        appendError = "OK\r\n" + String.Format("{0} stopped", _encoderName);
                    }
                    else
                    {
                        appendError = "ERR\r\n" + String.Format("Profile of {0} could not be scheduled", _encoderName);
                    }
                }
            }
            else
                appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Splits every profile of the named encoder. The result check mirrors Start(name): a
        /// return of exactly 1 yields the "could not be scheduled" reply.
        /// </summary>
        [Description("Splits all profiles of  an encoder")]
        public string Split([Description("encoder name")]string _encoderName)
        {
            string appendError = string.Empty;
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);

            if (encoder != null)
            {
                if (encoder.Profiles != null && encoder.Profiles.Length > 0)
                {
                    if (encoder.Split() != 1)
                    {
                        appendError = "OK\r\n" + String.Format("{0} split", _encoderName);
                    }
                    else
                    {
                        appendError = "ERR\r\n" + String.Format("Encoder {0} could not be scheduled", _encoderName);
                    }
                }
                else
                {
                    appendError = "ERR\r\n" + String.Format("{0} has no profiles", _encoderName);
                }
            }
            else
                appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Pauses the named encoder. Here the return code is read the other way round from
        /// Start/Stop/Split at encoder level: 1 means success.
        /// </summary>
        [Description("Pauses all profiles of  an encoder")]
        public string Pause([Description("encoder name")]string _encoderName)
        {
            string appendError = string.Empty;
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);

            if (encoder != null)
            {
                if (encoder.Profiles != null && encoder.Profiles.Length > 0)
                {
                    // Any result other than 1 is reported as the current mode not supporting
                    // pause; this reply already ends in "\r\n", so the returned text ends with a
                    // blank line.
                    if (encoder.Pause() != 1)
                    {
                        appendError = "ERR\r\nPause operation is not avaliable in current mode.\r\n";
                    }
                    else
                    {
                        appendError = "OK\r\n";
                    }
                }
                else
                {
                    appendError = "ERR\r\n" + "Encoder has no profiles";
                }
            }
            else
                appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Schedules a start at a timecode given in milliseconds against a time source chosen by
        /// its numeric flag value. The request is checked against the encoder plugin's available
        /// time sources before it is sent.
        /// </summary>
        [Description("Starts all profiles of  an encoder at specified timecode")]
        public string StartAt([Description("encoder name")]string _encoderName, [Description("timecode (milliseconds)")]string _milliseconds, [Description("timecodeSourceType")]string _tcSource)
        {
            string appendError = string.Empty;
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);

            if (encoder != null)
            {
                if (encoder.Profiles != null && encoder.Profiles.Length > 0)
                {


                    // The millisecond value is turned into an _MITime using the encoder's source
                    // frame rate, so the same milliseconds can land on different frames for
                    // different rates. long.Parse throws FormatException on non-numeric text,
                    // which is not caught here.
                    _MITime startTime = new _MITime();
                    startTime = startTime.Initialize(long.Parse(_milliseconds), encoder.SourceFrameRate);

                    // The cast requires the encoder plugin to implement IMIEncoderTimedOperations;
                    // a plugin that does not throws InvalidCastException out of the command.
                    int available_time_sources = (int)((IMIEncoderTimedOperations)(encoder.EncoderPlugin)).AvailableTimeSources;
                    _MIEncoderTimeSourcesFlags current_available_sources = (_MIEncoderTimeSourcesFlags)available_time_sources;
                    _MIEncoderTimeSourcesFlags new_source = (_MIEncoderTimeSourcesFlags)int.Parse(_tcSource);


                    // Passes only when every bit of the requested source is available. With
                    // available flags 6 (binary 110), a request of 2 passes because 6 & 2 = 2,
                    // while a request of 1 fails because 6 & 1 = 0. A request of 0 always passes.
                    if ((current_available_sources & new_source) == new_source)
                    {
                        // _tcSource is parsed a second time here rather than reusing new_source;
                        // both parses give the same value. As in Start(name), any return other
                        // than 1 is taken as scheduled.
                        if (encoder.RunAt((_MIEncoderTimeSourcesFlags)Int32.Parse(_tcSource), startTime) != 1)
                        {
                            appendError = "OK\r\n" + String.Format("Profile of {0} scheduled to start at calculated value [actual start time] " + startTime.ToTCString(), _encoderName);
                        }
                        else
                        {
                            appendError = "ERR\r\n" + String.Format("Profile of {0} could not be scheduled", _encoderName);
                        }
                    }
                    else
                    {
                        appendError = "ERR\r\n" + String.Format("{0}: timecode source could NOT be changed", _encoderName);
                    }
                }
                else
                {
                    appendError = "ERR\r\n" + String.Format("{0} has no profiles", _encoderName);
                }
            }
            else
                appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Same flow as StartAt: parse the milliseconds into an _MITime at the source frame rate,
        /// check that the requested time source is available, then call StopAt, where a return
        /// other than 1 counts as success.
        /// </summary>
        [Description("Stops all profiles of  an encoder at specified timecode")]
        public string StopAt([Description("encoder name")]string _encoderName, [Description("timecode (milliseconds)")]string _milliseconds, [Description("timecodeSourceType")]string _tcSource)
        {
            string appendError = string.Empty;
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);

            if (encoder != null)
            {
                if (encoder.Profiles != null && encoder.Profiles.Length > 0)
                {
                    _MITime stopTime = new _MITime();
                    stopTime = stopTime.Initialize(long.Parse(_milliseconds), encoder.SourceFrameRate);

                    int available_time_sources = (int)((IMIEncoderTimedOperations)(encoder.EncoderPlugin)).AvailableTimeSources;
                    _MIEncoderTimeSourcesFlags current_available_sources = (_MIEncoderTimeSourcesFlags)available_time_sources;
                    _MIEncoderTimeSourcesFlags new_source = (_MIEncoderTimeSourcesFlags)int.Parse(_tcSource);


                    if ((current_available_sources & new_source) == new_source)
                    {
                        if (encoder.StopAt((_MIEncoderTimeSourcesFlags)Int32.Parse(_tcSource), stopTime) != 1)
                        {
                            appendError = "OK\r\n" + String.Format("Profile of {0} scheduled to stop at calculated time [actual stop time] " + stopTime.ToTCString(), _encoderName);
                        }
                        else
                        {
                            appendError = "ERR\r\n" + String.Format("Profile of {0} could not be scheduled", _encoderName);
                        }
                    }
                    else
                    {
                        appendError = "ERR\r\n" + String.Format("{0}: timecode source could NOT be changed", _encoderName);
                    }
                }
                else
                {
                    appendError = "ERR\r\n" + String.Format("{0} has no profiles", _encoderName);
                }
            }
            else
                appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Same flow as StartAt, ending in a SplitAt call; the reply shows the computed split time
        /// as a timecode string.
        /// </summary>
        [Description("Splits all profiles of  an encoder at specified timecode")]
        public string SplitAt([Description("encoder name")]string _encoderName, [Description("timecode (milliseconds)")]string _milliseconds, [Description("timecodeSourceType")]string _tcSource)
        {
            string appendError = string.Empty;
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);

            if (encoder != null)
            {
                if (encoder.Profiles != null && encoder.Profiles.Length > 0)
                {

                    _MITime splitTime = new _MITime();
                    splitTime = splitTime.Initialize(long.Parse(_milliseconds), encoder.SourceFrameRate);

                    int available_time_sources = (int)((IMIEncoderTimedOperations)(encoder.EncoderPlugin)).AvailableTimeSources;
                    _MIEncoderTimeSourcesFlags current_available_sources = (_MIEncoderTimeSourcesFlags)available_time_sources;
                    _MIEncoderTimeSourcesFlags new_source = (_MIEncoderTimeSourcesFlags)int.Parse(_tcSource);


                    if ((current_available_sources & new_source) == new_source)
                    {
                        if (encoder.SplitAt((_MIEncoderTimeSourcesFlags)Int32.Parse(_tcSource), splitTime) != 1)
                        {
                            appendError = "OK\r\n" + String.Format("Profile of {0} scheduled to split at calculated time [actual split time] " + splitTime.ToTCString(), _encoderName);
                        }
                        else
                        {
                            appendError = "ERR\r\n" + String.Format("Encoder {0} could not be scheduled", _encoderName);
                        }
                    }
                    else
                    {
                        appendError = "ERR\r\n" + String.Format("{0}: timecode source could NOT be changed", _encoderName);
                    }

                }
                else
                {
                    appendError = "ERR\r\n" + String.Format("{0} has no profiles", _encoderName);
                }
            }
            else
                appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Sets Preview on one encoder; the encoder's state is not checked, and the reply is "OK"
        /// followed by an empty detail line.
        /// </summary>
        [Description("Enables or disables preview for an encoder")]
        public string Preview([Description("encoder name")]string _encoderName, [Description("on/off")]Status _status)
        {
            string appendError = string.Empty;
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);

            if (encoder != null)
            {
                encoder.Preview = (_status == MI2Commands.Status.On) ? true : false;
                appendError = "OK\r\n" + appendError;
            }
            else
                appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Sets Streaming on one encoder. Unlike Preview(name, status), the reply is returned
        /// without a trailing "\r\n".
        /// </summary>
        [Description("Enables or disables source streaming for an encoder")]
        public string Stream([Description("encoder name")]string _encoderName, [Description("on/off")]Status _status)
        {
            string appendError = string.Empty;
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);

            if (encoder != null)
            {
                encoder.Streaming = (_status == MI2Commands.Status.On) ? true : false;
                appendError = "OK\r\n" + appendError;
            }
            else
                appendError = "ERR\r\n" + appendError;

            return appendError;
        }

        /// <summary>
        /// Applies one output filename to every profile of the encoder, rolling each profile back
        /// on its own when the new name does not work. The reply starts with "OK" both when every
        /// profile took the name and when some did not, and only the detail text differs.
        /// </summary>
        [Description("Sets the output file name of all profiles of an encoder")]
        public string Setfile([Description("encoder name")]string _encoderName, [Description("output file name")]string _fileName)
        {
            string appendError = string.Empty;
            IIngestEncoder _encoder = GetEncoder(_encoderName, ref appendError);

            if (_encoder != null)
            {
                int count = 0;
                // Profiles are handled one at a time, so a failure on the third profile leaves the
                // first two updated and the third restored to its old name.
                foreach (IIngestProfile profile in _encoder.Profiles)
                {
                    string original = profile.Output.Settings.Filename;
                    try
                    {
                        profile.Output.Settings.Filename = _fileName;
                        // The generated path is not used. Asking the path provider for the next
                        // path checks the new name, and an exception from it sends control to the
                        // rollback below before count is increased.
                        string provider_message = profile.FilePathProvider.GetNextFilePath(DateTime.Now);
                        count++;

                        Engine.Encoding.IngestEncoderEvents.Instance.RaiseOnProfileEdited(_encoder, profile);
                    }
                    catch (Exception)
                    {
                        // Restores the saved filename so a rejected name never stays on the
                        // profile; the exception itself is dropped and only shows up as a lower
                        // count.
                        profile.Output.Settings.Filename = original;
                    }
                }
                // count reaches the profile total only when every profile accepted the name. With
                // zero profiles both sides are 0, so the reply is "Output file set".
                if (count == _encoder.Profiles.Length)
                {
                    return "OK\r\nOutput file set";
                }

                return "OK\r\nErrors occurred while configuring output file names of profiles";
            }

            appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Same per-profile try-and-roll-back flow as Setfile(name, file), but for the output
        /// folder, and it raises no profile-edited event.
        /// </summary>
        [Description("Sets the output folder of all profiles of an encoder")]
        public string Setfolder([Description("encoder name")]string _encoderName, [Description("output folder name")] string _folderName)
        {
            string appendError = string.Empty;
            IIngestEncoder _encoder = GetEncoder(_encoderName, ref appendError);

            if (_encoder != null)
            {
                int count = 0;
                foreach (IIngestProfile profile in _encoder.Profiles)
                {
                    string original = profile.Output.Settings.Folder.Folder;
                    try
                    {
                        profile.Output.Settings.Folder.Folder = _folderName;
                        // As in Setfile, the next path is requested only so that an unusable
                        // folder throws and triggers the rollback of this profile's folder.
                        string provider_message = profile.FilePathProvider.GetNextFilePath(DateTime.Now);
                        count++;
                    }
                    catch (Exception)
                    {
                        profile.Output.Settings.Folder.Folder = original;
                    }
                }
                if (count == _encoder.Profiles.Length)
                {
                    return "OK\r\nOutput folder set";
                }

                return "OK\r\nErrors occurred while configuring output folders of profiles";
            }

            appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Passes the overlay name and text straight to the encoder plugin, which applies them at
        /// encoder level rather than to a single profile.
        /// </summary>
        [Description("Changes the overlay text of an encoder")]
        public string Overlay([Description("encoder name")]string _encoderName, [Description("overlay name")]string _overlayName, [Description("overlay text")]string _overlay)
        {
            string appendError = string.Empty;
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);

            if (encoder != null)
            {
                // The plugin's return value is not read, so the reply confirms that the call was
                // made, not that an overlay with that name exists.
                encoder.EncoderPlugin.UpdateOverlayText(_overlayName, _overlay);
                appendError += String.Format("Encoder {0} Overlay configured", _encoderName);
            }
            else
                appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Gives one "name,state" line per encoder, taking the state name after its three-character
        /// prefix, so ES_Running becomes "Running". Unlike List(), Prepared and Stopping are
        /// reported as they are.
        /// </summary>
        [Description("Displays status of all encoders.")]
        public string EncStatus()
        {
            string response = "";
            if (m_IngestManager.Encoders != null && m_IngestManager.Encoders.Length > 0)
            {
                response = "OK\r\n" + String.Join("\r\n", Array.ConvertAll<IIngestEncoder, string>(m_IngestManager.Encoders,
                        delegate (IIngestEncoder _encoder)
                        {
                            // Joined with "\r\n" between entries, and the caller adds the final
                            // "\r\n".
                            return _encoder.Name + "," + _encoder.EncoderState.ToString().Remove(0, 3);
                        }));
            }
            else
                response = "ERR\r\nNo encoders";

            return response + "\r\n";
        }

        /// <summary>
        /// Single-encoder form of EncStatus(). A missing encoder gives "Can not find" plus the
        /// name, and the text that GetEncoder wrote into appendError is not used.
        /// </summary>
        [Description("Displays status of an encoder.")]
        public string EncStatus([Description("encoder name")] string encoderName)
        {
            string response = "";
            string appendError = "";
            IIngestEncoder encoder = GetEncoder(encoderName, ref appendError);
            if (encoder != null)
            {
                response = "OK\r\n" + encoder.Name + "," + encoder.EncoderState.ToString().Remove(0, 3);
            }
            else
                response = "ERR\r\n" + String.Format("Can not find {0}", encoderName);

            return response + "\r\n";
        }

        /// <summary>
        /// Takes a snapshot with the encoder's current snapshot settings. An exception from the
        /// encoder becomes an "ERR" reply with its message, and a false result asks the caller to
        /// check that the encoder service is running.
        /// </summary>
        [Description("Takes a snapshot of the encoder")]
        public string SnapShot([Description("encoder name")] string encoderName)
        {
            string appendError = "";
            IIngestEncoder encoder = GetEncoder(encoderName, ref appendError);
            if (encoder != null)
            {
                bool snapshot_ok = true;
                try
                {
                    snapshot_ok = encoder.TakeSnapshot();
                }
                catch (Exception ex)
                {
                    return "ERR\r\n" + ex.Message + "\r\n";
                }

                if (snapshot_ok)
                    return "OK\r\n";
                else
                    return "ERR\r\nSnapshot_Ok is false. Make sure that encoder service is running\r\n";
            }

            return String.Format("ERR\r\nCan not find {0}", encoderName) + "\r\n";
        }

        /// <summary>
        /// Sets the snapshot file name and then takes a snapshot inside one try block. If
        /// TakeSnapshot throws, the new file name has already been stored and stays in the
        /// settings.
        /// </summary>
        [Description("Changes the snapshot file name setting and takes a snapshot of the encoder")]
        public string SnapShot([Description("encoder name")] string encoderName, [Description("snapshot file name")] string fileName)
        {
            string appendError = "";
            IIngestEncoder encoder = GetEncoder(encoderName, ref appendError);
            if (encoder != null)
            {
                bool snapshot_ok = true;
                try
                {
                    encoder.SnapshotSettings.ImageFileName = fileName;
                    snapshot_ok = encoder.TakeSnapshot();
                }
                catch (Exception ex)
                {
                    return "ERR\r\n" + ex.Message + "\r\n";
                }

                if (snapshot_ok)
                    return "OK\r\n";
                else
                    return "ERR\r\nSnapshot_Ok is false. Make sure that encoder service is running\r\n";
            }

            return String.Format("ERR\r\nCan not find {0}", encoderName) + "\r\n";
        }

        /// <summary>
        /// Stores the snapshot file name only; no snapshot is taken. An exception from the setter
        /// is returned as an "ERR" reply with its message.
        /// </summary>
        [Description("Sets the snapshot file name of the encoder")]
        public string SetSnapshotFileName([Description("encoder name")] string encoderName, [Description("snapshot file name")] string fileName)
        {
            string appendError = "";
            IIngestEncoder encoder = GetEncoder(encoderName, ref appendError);
            if (encoder != null)
            {
                try
                {
                    encoder.SnapshotSettings.ImageFileName = fileName;
                }
                catch (Exception ex)
                {
                    return "ERR\r\n" + ex.Message + "\r\n";
                }
                return "OK\r\nSnapshot file name set\r\n";
            }

            return String.Format("ERR\r\nCan not find {0}", encoderName) + "\r\n";
        }

        /// <summary>
        /// Grabs one JPEG frame from the encoder at a reduced size and returns it Base64-encoded
        /// after the encoder name, as "OK", then "name,&lt;base64&gt;".
        /// </summary>
        [Description("Grab frame from the encoder and returns Base64 String")]
        public string GrabFrame([Description("encoder name")] string encoderName)
        {
            string appendError = "";
            IIngestEncoder encoder = GetEncoder(encoderName, ref appendError);
            if (encoder != null)
            {
                string base64String = null;
                // The output size comes from calculateEncoderFrameSize, so a 1920x1080 source is
                // requested as 340x188 (see the worked numbers there).
                Size frameSize = calculateEncoderFrameSize(encoder.VideoDimension);
                byte[] buffer = encoder.GrabEncoderFrame(frameSize.Width, frameSize.Height, "jpeg");
                // A null buffer or one of 10 bytes or fewer is treated as no image; base64String
                // stays null and the reply still starts with "OK" but has nothing after the comma.
                if (buffer != null && buffer.Length > 10)
                {
                    base64String = System.Convert.ToBase64String(buffer);
                }
                // Concatenating a null string yields an empty string here, so the reply text is
                // never broken by the missing image.
                return "OK\r\n" + encoder.Name + "," + base64String + "\r\n";
            }

            return String.Format("ERR\r\nCan not find {0}", encoderName) + "\r\n";
        }

        /// <summary>
        /// Reports the encoder's VideoSignalStatus through its ToString text after the encoder
        /// name.
        /// </summary>
        [Description("Displays the signal status of an encoder.")]
        public string SignalStatus([Description("encoder name")]string encoderName)
        {
            string appendError = "";
            IIngestEncoder encoder = GetEncoder(encoderName, ref appendError);
            if (encoder != null)
            {
                return "OK\r\n" + encoder.Name
                    + " SignalStatus: "
                    + encoder.VideoSignalStatus
                    + "\r\n";
            }

            return String.Format("ERR\r\nCan not find {0}", encoderName) + "\r\n";
        }

        /// <summary>
        /// Sets the tape name compression parameter of one profile. It is only allowed when the
        /// profile's format enum name contains the text checked below, and on success it raises the
        /// profile-edited event.
        /// </summary>
        [Description("Updates the Tape Name setting of a profile.")]
        public string SetTapeName([Description("encoder name")]string _encoderName,
            [Description("profile index")]int _profileIndex,
            [Description("new tape name value")]string tapeName)
        {
            string appendError = string.Empty;
            // The caller's profile number is one-based, so index 1 selects profiles[0]; GetProfile
            // rejects 0 and anything past the end.
            IIngestProfile profile = GetProfile(_encoderName, _profileIndex - 1, ref appendError);
            if (profile != null)
            {

                // The numeric format is cast to _MIFormat and its enum name is searched for the
                // substring, so any format whose name contains that text qualifies.
                if (((_MIFormat)profile.Compression.Format).ToString().Contains("XMLDVSAVID"))
                {
                    try
                    {
                        // Both the first and second arguments are passed to the profile as
                        // written; an exception from the setter becomes an "ERR" reply with its
                        // message, and in that case the event is not raised.
                        profile.SetStringCompressionParameter("0", "TAPENAME", tapeName);
                        appendError = "OK\r\nTapeName changed to " + tapeName + " successfully";

                        IIngestEncoder encoder = GetEncoder(_encoderName);
                        Engine.Encoding.IngestEncoderEvents.Instance.RaiseOnProfileEdited(encoder, profile);
                    }
                    catch (Exception ex)
                    {
                        appendError = "ERR\r\n" + ex.Message;
                    }
                }
                else
                {
                    appendError = "ERR\r\nSetTapeName only works with XMLDVSAVID format";
                }
            }
            else
                return "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }
        /// <summary>
        /// Starts one profile, one-based. When the profile is already recording, the command turns
        /// into a split. Before running, it may re-prepare the encoder depending on the
        /// capture-card settings and the engine type.
        /// </summary>
        [Description("Starts profiles")]
        public string Start([Description("encoder name")]string _encoderName, [Description("profile index")]int _profileIndex)
        {
            string appendError = string.Empty;
            IIngestProfile profile = GetProfile(_encoderName, _profileIndex - 1, ref appendError);

            if (profile != null)
            {
                // Re-preparing is only considered when the encoder is neither Running nor Runned,
                // so a live encoder is never re-prepared by this command.
                _MIEncoderState state = profile.Encoder.EncoderState;
                if (state != _MIEncoderState.ES_Running &&
                    state != _MIEncoderState.ES_Runned)
                {
                    // Each of the three settings is tied to specific "g_encoder_engine" type
                    // strings. Prepare runs only when both the setting is on and the type string
                    // matches exactly, and each matching block re-reads the engine type.
                    if (m_IngestManager.ApplicationSettings.EncodeCardSettings.ReinitDecklinkOnRun)
                    {
                        string type = profile.Encoder["g_encoder_engine"].ToString();
                        if (type == "DecklinkCaptureEngine" || type == "DecklinkCapture4KEngine")
                            profile.Encoder.Prepare();
                    }
                    if (m_IngestManager.ApplicationSettings.EncodeCardSettings.ReinitOspreyOnRun)
                    {
                        string type = profile.Encoder["g_encoder_engine"].ToString();
                        if (type == "OliveEngine")
                            profile.Encoder.Prepare();
                    }
                    if (m_IngestManager.ApplicationSettings.EncodeCardSettings.ReinitDRCOnRun)
                    {
                        string type = profile.Encoder["g_encoder_engine"].ToString();
                        if (type == "SonyDRCEngine")
                            profile.Encoder.Prepare();
                    }
                }

                // If this profile's compression is already Runned, starting again means splitting
                // it. Split(name, index) only calls back into Start when the state is Stopped, so
                // with an unchanged state the two never call each other in a loop.
                if (profile.EncoderPluginCompression.CompressionState == IngestCoreLib._MIEncoderState.ES_Runned)
                {
                    // Returns Split's reply as is, so the caller sees a split reply for a start
                    // request.
                    return Split(_encoderName, _profileIndex);
                }
                else if (profile.Run() == 1)
                {
                    appendError = "OK\r\n";
                }
                else
                {
                    appendError = "ERR\r\nRun failed. Check encoder state if it supports run operations.\r\n";
                }
            }
            else
                return "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Stops one profile by calling Stop(true). Here 1 is the success value, and the reply
        /// gives no detail beyond "OK".
        /// </summary>
        [Description("Stops profiles")]
        public string Stop([Description("encoder name")]string _encoderName, [Description("profile index")]int _profileIndex)
        {
            string appendError = string.Empty;
            IIngestProfile profile = GetProfile(_encoderName, _profileIndex - 1, ref appendError);

            if (profile != null)
            {
                if (profile.Stop(true) == 1)
                {
                    appendError = "OK\r\n" + appendError;
                }
                else
                {
                    appendError = "ERR\r\nStop failed. Check encoder state if it supports stop operation.\r\n";
                }
            }
            else
                return "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Splits one profile. A profile whose compression is Stopped is started instead, so a
        /// split request on an idle profile begins recording.
        /// </summary>
        [Description("Splits profiles")]
        public string Split([Description("encoder name")]string _encoderName, [Description("profile index")]int _profileIndex)
        {
            string appendError = string.Empty;
            IIngestProfile profile = GetProfile(_encoderName, _profileIndex - 1, ref appendError);

            if (profile != null)
            {
                // Only ES_Stopped triggers the start path; Prepared or Stopping states go on to
                // Split(false), which may fail with the generic split error.
                if (profile.EncoderPluginCompression.CompressionState == IngestCoreLib._MIEncoderState.ES_Stopped)
                {
                    return Start(_encoderName, _profileIndex);
                }
                else if (profile.Split(false) == 1)
                {
                    appendError = "OK\r\n";
                }
                else
                {
                    appendError = "ERR\r\nSplit failed. Check encoder state if it supports split operation.\r\n";
                }
            }
            else
                return "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Pauses one profile, but only while its compression state is Runned. Any other state is
        /// refused before the profile is called, and a Pause result other than 1 is reported as a
        /// failure.
        /// </summary>
        [Description("Pauses profiles")]
        public string Pause([Description("encoder name")]string _encoderName, [Description("profile index")]int _profileIndex)
        {
            string appendError = string.Empty;
            IIngestProfile profile = GetProfile(_encoderName, _profileIndex - 1, ref appendError);

            if (profile != null)
            {
                if (profile.EncoderPluginCompression.CompressionState != _MIEncoderState.ES_Runned)
                    appendError = "ERR\r\nPause operation is not avaliable in current mode.\r\n";
                else if (profile.Pause() != 1)
                    appendError = "ERR\r\nPause failed. Check encoder state if it supports pause operation.\r\n";
                else appendError = "OK\r\n";
            }
            else
                return "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Sets the output filename of one profile and returns the next file path it will produce
        /// after the "OK" line, or restores the old name if the path provider rejects it.
        /// </summary>
        [Description("Sets the output file name of a profile")]
        public string Setfile([Description("encoder name")]string _encoderName, [Description("profile index")]int _profileIndex, [Description("output file name")]string _fileName)
        {
            string appendError = string.Empty;
            IIngestProfile profile = GetProfile(_encoderName, _profileIndex - 1, ref appendError);

            if (profile != null)
            {
                string original = profile.Output.Settings.Filename;
                try
                {
                    profile.Output.Settings.Filename = _fileName;
                    // The generated path is appended to the reply, so a successful call shows the
                    // caller the concrete file that the new name resolves to.
                    appendError += profile.FilePathProvider.GetNextFilePath(DateTime.Now);

                    Engine.Encoding.IngestEncoderEvents.Instance.RaiseOnProfileEdited(profile.Encoder, profile);
                }
                catch (Exception)
                {
                    profile.Output.Settings.Filename = original;
                    return "ERR\r\nOutput file name not set";
                }
            }
            else
                return "ERR\r\n" + appendError;

            return "OK\r\n" + appendError + "\r\n";
        }

        /// <summary>
        /// Folder counterpart of Setfile(name, index, file). The next path is returned on success,
        /// and the old folder is restored on any exception; no profile-edited event is raised.
        /// </summary>
        [Description("Sets the output folder of a profile")]
        public string Setfolder([Description("encoder name")]string _encoderName, [Description("profile index")]int _profileIndex, [Description("output folder name")] string _folderName)
        {
            string appendError = string.Empty;
            IIngestProfile profile = GetProfile(_encoderName, _profileIndex - 1, ref appendError);

            if (profile != null)
            {
                string original = profile.Output.Settings.Folder.Folder;
                try
                {
                    profile.Output.Settings.Folder.Folder = _folderName;
                    appendError += profile.FilePathProvider.GetNextFilePath(DateTime.Now);
                }
                catch (Exception)
                {
                    profile.Output.Settings.Folder.Folder = original;
                    return "ERR\r\nOutput folder not set";
                }
            }
            else
                return "ERR\r\n" + appendError;

            return "OK\r\n" + appendError + "\r\n";
        }

        /// <summary>
        /// Calls RemoveVideoFilters on the profile and always answers "OK" with "Overlay cleared",
        /// since that call returns nothing to check.
        /// </summary>
        [Description("Clears overlay items of the profile")]
        public string ClearOverlay([Description("encoder name")]string _encoderName, [Description("profile index")]int _profileIndex)
        {
            string appendError = "";
            IIngestProfile profile = GetProfile(_encoderName, _profileIndex - 1, ref appendError);
            if (profile != null)
            {
                profile.RemoveVideoFilters();
                appendError = "OK\r\nOverlay cleared";
            }
            else
                return "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Hands the file path to the profile's LoadOverlayFromFile; its boolean result alone picks
        /// the OK or ERR reply.
        /// </summary>
        [Description("Clears and reconstructs the overlays from the specified file")]
        public string LoadOverlay([Description("encoder name")]string _encoderName,
            [Description("profile index")]int _profileIndex,
            [Description("overlay file path")]string _overlayFilePath)
        {

            string appendError = "";
            IIngestProfile profile = GetProfile(_encoderName, _profileIndex - 1, ref appendError);
            if (profile != null)
            {
                // The path is passed unchanged, with no existence check here, so a missing file is
                // reported only through the false result.
                bool loadFile = profile.LoadOverlayFromFile(_overlayFilePath);
                appendError = loadFile ? "OK\r\nProfile overlay loaded" : "ERR\r\nProfile overlay could not be loaded";
            }
            else
                return "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Adds a marker of the given type and description to the profile's metadata. A metadata
        /// object is created first when none exists, and an event is published so others see the
        /// updated mark points.
        /// </summary>
        [Description("Adds a marker to the current timecode position")]
        public string AddMarker([Description("encoder name")]string _encoderName,
            [Description("profile index")]int _profileIndex,
            [Description("marker type")]string _markerType,
            [Description("description")]string _description)
        {
            string appendError = "";
            IIngestProfile profile = GetProfile(_encoderName, _profileIndex - 1, ref appendError);
            if (profile != null)
            {
                bool result = false;

                MLFieldsManager fm = m_IngestManager.ProjectSettings.FieldManager;

                // Creating metadata on demand means a marker can be added to a profile that had
                // none, and the new object stays attached to the profile afterwards.
                if (profile.Metadata == null)
                {
                    profile.Metadata = new MLMetadata();
                }
                try
                {
                    // The custom fields of the project's field manager are passed in with the
                    // marker; the third argument is an empty string.
                    result = profile.Metadata.AddMarker(_markerType, _description, "", fm.CustomFields);
                    // The metadata-updated event is published only when a mark points item exists
                    // after the add, and it is published whether or not AddMarker returned true.
                    MLMetadataItem markerItem = profile.Metadata.GetMarkPointsItem();
                    if (markerItem != null)
                        ServiceLocator.GetService<Engine.Events.IEventHub>().Publish(new Ingest.Events.MetadataUpdatedEvent(profile, markerItem));
                }
                catch (Exception ex)
                {
                    appendError = "ERR\r\n" + "ML Exception: " + ex.Message;
                }

                if (result)
                {
                    appendError = "OK\r\nMarker added to profile";
                }
                else
                {
                    appendError = "ERR\r\nMarker could not be added";
                }
            }
            else
                return "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Clears every marker in the profile's metadata and publishes the same metadata-updated
        /// event as AddMarker. A profile without metadata answers "ERR" because result stays false.
        /// </summary>
        [Description("Clears all the markers of a profile")]
        public string ClearMarkers([Description("encoder name")]string _encoderName, [Description("profile index")]int _profileIndex)
        {
            string appendError = "";
            IIngestProfile profile = GetProfile(_encoderName, _profileIndex - 1, ref appendError);
            if (profile != null)
            {
                bool result = false;
                // No metadata object is created here, unlike AddMarker, so clearing a profile that
                // never had markers is reported as a failure.
                if (profile.Metadata != null)
                {
                    try
                    {
                        result = profile.Metadata.ClearMarkers();
                        MLMetadataItem markerItem = profile.Metadata.GetMarkPointsItem();
                        if (markerItem != null)
                            ServiceLocator.GetService<Engine.Events.IEventHub>().Publish(new Ingest.Events.MetadataUpdatedEvent(profile, markerItem));
                    }
                    catch (Exception ex)
                    {
                        appendError = "ERR\r\n" + "ML Exception: " + ex.Message;
                    }
                }

                if (result)
                {
                    appendError = "OK\r\nCleared all markers in profile";
                }
                else
                {
                    appendError = "ERR\r\nMarker could not be added";
                }
            }
            else
                return "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Changes the network source name of an encoder whose video source is of the NDI source
        /// type. It reads the current parameter, replaces its value and writes it back, answering
        /// "ERR" with a specific message at each step that can fail.
        /// </summary>
        [Description("Changes NDI stream source address")]
        public string SetStreamSource([Description("encoder name")]string _encoderName, [Description("stream address")]string streamAddress)
        {
            string appendError = string.Empty;
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);

            if (encoder != null)
            {
                var sources = encoder.Settings.Sources;
                if (sources.Count > 0)
                {
                    // Takes the first source with VideoSource equal to 1; any further matching
                    // entries are ignored.
                    var videoSource = sources.FirstOrDefault(x => x.VideoSource == 1);
                    if (videoSource != null)
                    {
                        // The source type is cast to _MISourceType and only ST_NDISrc goes on; any
                        // other type ends with the "supports only NDI" reply.
                        _MISourceType encoderSourceType = (_MISourceType)videoSource.SourceType;
                        if (encoderSourceType == _MISourceType.ST_NDISrc)
                        {
                            _MIParameter oldStreamSourceAdress = new _MIParameter();
                            // The current parameter is read first so that the structure sent back
                            // keeps every field other than Value and FriendlyValue. A status of 0
                            // means it was read.
                            int status = encoder.EncoderPlugin.GetSourceParameter2((ushort)encoder.VideoSourceID, "NDIStreamSourceName", "", ref oldStreamSourceAdress);

                            // Both calls use 0 as the success status, unlike the profile commands,
                            // which treat 1 as success.
                            if (status == 0)
                            {
                                // Value and FriendlyValue both receive the same address, so the
                                // stored value and its displayed form match.
                                oldStreamSourceAdress.Value = streamAddress;
                                oldStreamSourceAdress.FriendlyValue = streamAddress;
                                int status2 = encoder.EncoderPlugin.SetSourceParameter((ushort)encoder.VideoSourceID, ref oldStreamSourceAdress);

                                if (status2 == 0)
                                {
                                    appendError = "OK\r\n" + "Profile stream set " + streamAddress + " successfully";
                                }
                                else
                                {
                                    appendError = "ERR\r\nStream configuration failed";
                                }
                            }
                            else
                            {
                                appendError = "ERR\r\nCould not access to NDI stream source";
                            }
                        }
                        else
                        {
                            appendError = "ERR\r\nInvalid source type. This command supports only NDI :(";
                        }
                    }
                    else
                    {
                        appendError = "ERR\r\nCould not access to video source information";
                    }
                }
                else
                {
                    appendError = "ERR\r\nEncoder has no sources";
                }
            }
            else
            {
                return "ERR\r\n" + appendError;
            }
            return appendError + "\r\n";
        }

        /// <summary>
        /// Clears the encoder's batch record list; the boolean from Clear picks the reply, and
        /// nothing is checked about whether the recorder is running.
        /// </summary>
        [Description("Clears batch record list")]
        public string ClearBatchRecord([Description("encoder name")]string _encoderName)
        {
            string appendError = "";
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);
            if (encoder != null)
            {
                if (encoder.BatchRecorder.Clear())
                {
                    appendError = "OK\r\nBatch record list cleared";
                }
                else
                {
                    appendError = "ERR\r\nBatch record list could not be cleared";
                }
            }
            else
                appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Imports a batch record list file, optionally clearing the existing list first. It is
        /// refused while the batch recorder is running.
        /// </summary>
        [Description("Adds items to batch record list from the specified file")]
        public string LoadBatchRecordList([Description("encoder name")]string _encoderName,
            [Description("clear list before loading (true/false)")]bool _clear,
            [Description("list file path")]string _listFilePath)
        {

            string appendError = "";
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);

            if (encoder != null)
            {
                bool result = true;

                // Checked before clearing, so a running recorder never loses its list through this
                // command.
                if (encoder.BatchRecorder.IsRunning)
                {
                    appendError = "ERR\r\nCan not load while batch record is running";
                }
                else
                {
                    // result starts true, so with _clear false the failure branch below is skipped
                    // and the import adds to the existing items.
                    if (_clear)
                    {
                        result = encoder.BatchRecorder.Clear();
                    }

                    if (!result)
                    {
                        appendError = "ERR\r\nBatch record list could not be cleared";
                    }
                    else if (!encoder.BatchRecorder.Import(_listFilePath))
                    {
                        appendError = "ERR\r\nBatch record list could NOT be imported.";
                    }
                    else
                    {
                        appendError = "OK\r\nBatch record list imported";
                    }
                }
            }
            else
                appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Starts the encoder's batch recorder; only the boolean from Start is reported, so the
        /// reason for a failure is not shown.
        /// </summary>
        [Description("Starts batch recorder")]
        public string StartBatchRecord([Description("encoder name")]string _encoderName)
        {
            string appendError = "";
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);
            if (encoder != null)
            {
                if (encoder.BatchRecorder.Start())
                {
                    appendError = "OK\r\nBatch recorder started";
                }
                else
                {
                    appendError = "ERR\r\nBatch recorder could not be started. Check encoder state and batch record list";
                }
            }
            else
                appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Stops the encoder's batch recorder, with the same boolean-only reply as
        /// StartBatchRecord.
        /// </summary>
        [Description("Stops batch recorder")]
        public string StopBatchRecord([Description("encoder name")]string _encoderName)
        {
            string appendError = "";
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);
            if (encoder != null)
            {
                if (encoder.BatchRecorder.Stop())
                {
                    appendError = "OK\r\nBatch recorder stopped";
                }
                else
                {
                    appendError = "ERR\r\nBatch recorder could not be stopped. Check encoder state and batch record list";
                }
            }
            else
                appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Reports "BatchRecord:" followed by the IsRunning flag as "True" or "False".
        /// </summary>
        [Description("Gets the status of batch recorder")]
        public string BatchRecordStatus([Description("encoder name")]string _encoderName)
        {
            string appendError = "";
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);
            if (encoder != null)
            {
                appendError = "OK\r\n";
                appendError += "BatchRecord:" + encoder.BatchRecorder.IsRunning.ToString();
            }
            else
                appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Clears the encoder's batch capture list; like ClearBatchRecord, it does not check the
        /// capture state first.
        /// </summary>
        [Description("Clears batch capture list")]
        public string ClearBatchCapture([Description("encoder name")]string _encoderName)
        {
            string appendError = "";
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);
            if (encoder != null)
            {
                if (encoder.BatchCapture.Clear())
                {
                    appendError = "OK\r\nBatch capture list cleared";
                }
                else
                {
                    appendError = "ERR\r\nBatch capture list could not be cleared";
                }
            }
            else
                appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Batch capture version of LoadBatchRecordList: refuse while busy, optionally clear, then
        /// import the list file.
        /// </summary>
        [Description("Adds items to batch capture list from the specified file")]
        public string LoadBatchCaptureList([Description("encoder name")]string _encoderName,
            [Description("clear list before loading (true/false)")]bool _clear,
            [Description("list file path")]string _listFilePath)
        {

            string appendError = "";
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);

            if (encoder != null)
            {
                bool result = true;

                // Any state other than BatchState.None counts as running here, so every non-idle
                // state blocks loading.
                if (encoder.BatchCapture.State != Ingest.Batch.BatchCapture.BatchState.None)
                {
                    appendError = "ERR\r\nCan not load while batch capture is running";
                }
                else
                {
                    if (_clear)
                    {
                        result = encoder.BatchCapture.Clear();
                    }

                    if (!result)
                    {
                        appendError = "ERR\r\nBatch capture list could not be cleared";
                    }
                    else if (!encoder.BatchCapture.Import(_listFilePath))
                    {
                        appendError = "ERR\r\nBatch capture list could NOT be imported.";
                    }
                    else
                    {
                        appendError = "OK\r\nBatch capture list imported";
                    }
                }
            }
            else
                appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Starts batch capture and, on failure, appends the Result message, so the caller sees the
        /// reason given by BatchCapture.
        /// </summary>
        [Description("Starts batch capture")]
        public string StartBatchCapture([Description("encoder name")]string _encoderName)
        {
            string appendError = "";
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);
            if (encoder != null)
            {
                Result result = encoder.BatchCapture.Capture();
                if (result.Succeeded)
                {
                    appendError = "OK\r\nBatch capture started";
                }
                else
                {
                    appendError = "ERR\r\nBatch capture could not be started. " + result.Message;
                }
            }
            else
                appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Aborts batch capture with the same Result-based reply as StartBatchCapture.
        /// </summary>
        [Description("Stops batch capture")]
        public string StopBatchCapture([Description("encoder name")]string _encoderName)
        {
            string appendError = "";
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);
            if (encoder != null)
            {
                Result result = encoder.BatchCapture.Abort();
                if (result.Succeeded)
                {
                    appendError = "OK\r\nBatch capture stopped";
                }
                else
                {
                    appendError = "ERR\r\nBatch capture could not be stopped. " + result.Message;
                }
            }
            else
                appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Reports "BatchCapture:True" whenever the state is anything other than None, matching the
        /// busy test used by LoadBatchCaptureList.
        /// </summary>
        [Description("Gets the status of batch capture")]
        public string BatchCaptureStatus([Description("encoder name")]string _encoderName)
        {
            string appendError = "";
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);
            if (encoder != null)
            {
                appendError = "OK\r\n";
                appendError += "BatchCapture:" + (encoder.BatchCapture.State != Ingest.Batch.BatchCapture.BatchState.None).ToString();
            }
            else
                appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Saves the current project through the manager, passing true; the reply carries no
        /// trailing "\r\n".
        /// </summary>
        [Description("Saves project")]
        public string Save()
        {
            if (m_IngestManager.SaveProject(true))
            {
                return "OK\r\nProject file saved";
            }
            else
                return "ERR\r\nProject file could not be saved";
        }

        /// <summary>
        /// Saves the project to a new file and refuses to overwrite a file that already exists. A
        /// path that FileInfo rejects is reported as "Invalid Path".
        /// </summary>
        [Description("Saves project to a file")]
        public string Save([Description("file name")] string _projectFile)
        {
            string appendError = string.Empty;
            FileInfo fileInfo = null;
            // Only ArgumentException is caught here, for example from an empty path; other
            // FileInfo exceptions, such as for a path that is too long, leave the method uncaught.
            try
            {
                fileInfo = new FileInfo(_projectFile);
            }
            catch (ArgumentException)
            {
                appendError += "Invalid Path\r\n";
                fileInfo = null;
            }

            if (fileInfo != null)
            {
                // The existence check runs before saving, so this command never replaces a file on
                // disk.
                if (fileInfo.Exists)
                {
                    return "ERR\r\nSpecified file exists, please specify a new project file name";
                }
                else if (m_IngestManager.SaveProject(_projectFile))
                {
                    return "OK\r\nProject file saved";
                }
                else
                    return "ERR\r\nProject file could not be saved";
            }

            appendError = "ERR\r\n" + appendError;

            return appendError + "\r\n";
        }

        /// <summary>
        /// Replaces the open project with the given file, closing the current project first. Every
        /// failure reply ends with "Project file could not be opened".
        /// </summary>
        [Description("Loads project")]
        public string Load([Description("file name")] string _projectFile)
        {
            string appendError = string.Empty;
            FileInfo fileInfo = null;
            try
            {
                fileInfo = new FileInfo(_projectFile);
            }
            catch (ArgumentException)
            {
                appendError += "Invalid Path\r\n";
                fileInfo = null;
            }

            if (fileInfo != null)
            {
                if (fileInfo.Exists)
                {

                    // The current project is closed before the new one is opened. If OpenProject
                    // then fails, the manager is left with no project open and the reply keeps the
                    // "Project file closed" line after "ERR".
                    if (m_IngestManager.CloseProject(false))
                    {
                        appendError += "Project file closed\r\n";
                        if (m_IngestManager.OpenProject(_projectFile))
                        {
                            return "OK\r\n" + appendError + "Project file opened";
                        }
                        appendError = "ERR\r\n" + appendError;
                    }
                    else
                    {
                        appendError = "ERR\r\n" + appendError + "Could not close current project\r\n";
                    }

                }
                else
                {
                    appendError = "ERR\r\n" +
                        "The specified file does not exist";
                }
            }
            else
            {
                appendError = "ERR\r\n" + appendError;
            }

            // Every path that does not return earlier reaches this line, so the closing sentence
            // is added to all failure replies, including the missing-file case.
            return appendError + "Project file could not be opened\r\n";
        }

        /// <summary>
        /// Reports CPU and memory load as percentages plus free space on each fixed drive, in one
        /// line with drives separated by "|". This reply has no OK/ERR header.
        /// </summary>
        [Description("Displays system status")]
        public string SysInfo()
        {
            int CPU = 0;
            int RAM = 0;
            // Either counter may be missing, and then its figure stays 0 instead of failing the
            // whole report.
            if (m_IngestManager.Counters.CPU != null)
            {
                CPU = m_IngestManager.Counters.CPU.Current;
            }

            if (m_IngestManager.Counters.Memory != null)
            {
                RAM = m_IngestManager.Counters.Memory.MemoryStatus.dwMemoryLoad;
            }


            // Only fixed drives are kept, so removable, network and optical drives never appear in
            // the list.
            List<DriveInfo> alldrives = new List<DriveInfo>(DriveInfo.GetDrives());
            alldrives.RemoveAll(_drive => _drive.DriveType != DriveType.Fixed);
            List<string> list = alldrives.ConvertAll<string>(
                    delegate (DriveInfo _drive)
                    {
                        if (!_drive.IsReady)
                            return _drive.Name + " Not Ready";

                        // Free bytes are divided by 1,048,576 with integer division, so
                        // 5,368,709,120 free bytes shows as "5120Mb Free" and any remainder is
                        // dropped.
                        return _drive.Name + " " + (_drive.TotalFreeSpace / 1048576).ToString() + "Mb Free";

                    });
            string DrivesStr = String.Join("|", list.ToArray());

            return "SysInfo: CPU " + CPU.ToString() + "% RAM " + RAM.ToString() + "% Drives " + DrivesStr;
        }

        /// <summary>
        /// Finds a switcher plugin by name prefix, first case-sensitively and then
        /// case-insensitively, and returns the first match in the plugin host's order, or null.
        /// </summary>
        private static Engine.Extensibility.PluginInfo getSwitcherPlugin(string name)
        {
            List<Engine.Extensibility.PluginInfo> plugins = ServiceLocator.GetService<Engine.Extensibility.IPluginHost>().GetSupportingPlugins(typeof(Engine.Extensibility.Switchers.ISwitcherPlugin));
            Engine.Extensibility.PluginInfo plugin = plugins.FirstOrDefault(x => x.Name.StartsWith(name));
            if (plugin != null)
                return plugin;

            // The second pass lowercases both sides with the invariant culture, so "matrix"
            // matches a plugin named "Matrix Router" when the exact-case pass found nothing.
            name = name.ToLowerInvariant();
            return plugins.FirstOrDefault(x => x.Name.ToLowerInvariant().StartsWith(name));
        }

        /// <summary>
        /// Asks the plugin host for an instance each time it is called. The direct cast throws
        /// InvalidCastException if the instance is not an ISwitcherPlugin.
        /// </summary>
        private static Engine.Extensibility.Switchers.ISwitcherPlugin createSwitcherPlugin(Engine.Extensibility.PluginInfo pluginInfo)
        {
            return (Engine.Extensibility.Switchers.ISwitcherPlugin)ServiceLocator.GetService<Engine.Extensibility.IPluginHost>().GetPluginInstance(pluginInfo);
        }

        /// <summary>
        /// Finds a preset by exact name and then case-insensitively, calling GetPresets once for
        /// each pass; it returns null when neither pass matches.
        /// </summary>
        private static Engine.Extensibility.Switchers.DevicePreset getSwitcherPreset(Engine.Extensibility.Switchers.ISwitcherPlugin plugin, string presetName)
        {
            Engine.Extensibility.Switchers.DevicePreset preset = plugin.GetPresets().FirstOrDefault(x => x.Name == presetName);
            if (preset != null)
                return preset;

            presetName = presetName.ToLowerInvariant();
            return plugin.GetPresets().FirstOrDefault(x => x.Name.ToLowerInvariant() == presetName);
        }

        /// <summary>
        /// Routes one source to one destination on a switcher. The plugin and preset are looked up
        /// by name, a single-command operation is built from the preset's connection settings, and
        /// the plugin's result value becomes a text reply.
        /// </summary>
        [Description("Routes an input to an output")]
        public string SwitcherTake([Description("switcher name")]string switcherName,
            [Description("preset name")]string presetName,
            [Description("source no")]int sourceNo,
            [Description("destination no")]int destNo)
        {
            Engine.Extensibility.PluginInfo pluginInfo = getSwitcherPlugin(switcherName);
            if (pluginInfo == null)
                return "ERR\r\nSwitcher '" + switcherName + "' could not be found\r\n";

            Engine.Extensibility.Switchers.ISwitcherPlugin plugin = createSwitcherPlugin(pluginInfo);
            Engine.Extensibility.Switchers.DevicePreset preset = getSwitcherPreset(plugin, presetName);
            if (preset == null)
                return "ERR\r\nSwitcher preset '" + presetName + "' could not be found\r\n";

            // The operation carries exactly one crosspoint command; sourceNo and destNo are passed
            // as they are, with no check against the preset's matrix ranges.
            Engine.Extensibility.Switchers.SwitcherOperation crosspoint = new Engine.Extensibility.Switchers.SwitcherOperation();

            crosspoint.ConnectionSettings = preset.ConnectionSettings;
            crosspoint.PresetName = presetName;

            crosspoint.Commands = new List<Engine.Extensibility.Switchers.SwitcherCommand>();
            crosspoint.Commands.Add(new Engine.Extensibility.Switchers.SwitcherCommand() { Source = sourceNo, Destination = destNo });

            // RunOperation's result is compared against the known PluginOperationResult values;
            // any value not listed falls through to the generic failure reply.
            Engine.Extensibility.PluginOperationResult result = plugin.RunOperation(crosspoint);
            if (result == Engine.Extensibility.PluginOperationResult.Succeeded)
                return "OK\r\nTake was successful\r\n";
            else if (result == Engine.Extensibility.PluginOperationResult.Failed)
                return "ERR\r\nTake failed\r\n";
            else if (result == Engine.Extensibility.PluginOperationResult.NoResponse)
                return "ERR\r\nTake request timed out\r\n";
            else if (result == Engine.Extensibility.PluginOperationResult.NoResponse)
                return "ERR\r\nSwitcher device is not responding\r\n";
            else
                return "ERR\r\nSwitcher take operation could not be completed\r\n";

        }

        /// <summary>
        /// Describes the preset's input side in one of three forms: "Count,n", "Range,start,end",
        /// or "number,name" pairs joined by "|". The form depends on how the preset defines its
        /// sources.
        /// </summary>
        [Description("Gets the switcher input config for the specified preset")]
        public string SwitcherGetInputs([Description("switcher name")]string switcherName,
            [Description("preset name")]string presetName)
        {
            Engine.Extensibility.PluginInfo pluginInfo = getSwitcherPlugin(switcherName);
            if (pluginInfo == null)
                return "ERR\r\nSwitcher '" + switcherName + "' could not be found\r\n";

            Engine.Extensibility.Switchers.ISwitcherPlugin plugin = createSwitcherPlugin(pluginInfo);
            Engine.Extensibility.Switchers.DevicePreset preset = getSwitcherPreset(plugin, presetName);
            if (preset == null)
                return "ERR\r\nSwitcher preset '" + presetName + "' could not be found\r\n";

            // The range option decides the reply shape, so a caller must read the first word after
            // "OK" to know how to parse the rest.
            switch (preset.MatrixSettings.SourceRangeOption)
            {
                case Engine.Extensibility.Switchers.MatrixRangeOption.FixedNumber:
                    {
                        return "OK\r\nCount," + preset.MatrixSettings.SourceCount.ToString() + "\r\n";
                    }
                case Engine.Extensibility.Switchers.MatrixRangeOption.Range:
                    {
                        return String.Format("OK\r\nRange,{0},{1}", preset.MatrixSettings.SourceStart,
                             preset.MatrixSettings.SourceEnd);
                    }
                case Engine.Extensibility.Switchers.MatrixRangeOption.SelectedPoints:
                    {
                        return "OK\r\n" + String.Join("|", preset.MatrixSettings.SourcePoints.ConvertAll<string>(s => s.Number.ToString() + "," + s.Name)) + "\r\n";
                    }
                default:
                    {
                        return "ERR\r\nBad preset type\r\n";
                    }
            }
        }

        /// <summary>
        /// Output-side counterpart of SwitcherGetInputs, using the preset's destination count,
        /// range or selected points.
        /// </summary>
        [Description("Gets the switcher output config for the specified preset")]
        public string SwitcherGetOutputs([Description("switcher name")]string switcherName,
            [Description("preset name")]string presetName)
        {
            Engine.Extensibility.PluginInfo pluginInfo = getSwitcherPlugin(switcherName);
            if (pluginInfo == null)
                return "ERR\r\nSwitcher '" + switcherName + "' could not be found\r\n";

            Engine.Extensibility.Switchers.ISwitcherPlugin plugin = createSwitcherPlugin(pluginInfo);
            Engine.Extensibility.Switchers.DevicePreset preset = getSwitcherPreset(plugin, presetName);
            if (preset == null)
                return "ERR\r\nSwitcher preset '" + presetName + "' could not be found\r\n";

            switch (preset.MatrixSettings.DestinationRangeOption)
            {
                case Engine.Extensibility.Switchers.MatrixRangeOption.FixedNumber:
                    {
                        return "OK\r\nCount," + preset.MatrixSettings.DestCount.ToString() + "\r\n";
                    }
                case Engine.Extensibility.Switchers.MatrixRangeOption.Range:
                    {
                        return String.Format("OK\r\nRange,{0},{1}", preset.MatrixSettings.DestStart, preset.MatrixSettings.DestEnd);
                    }
                case Engine.Extensibility.Switchers.MatrixRangeOption.SelectedPoints:
                    {
                        return "OK\r\n" + String.Join("|", preset.MatrixSettings.DestinationPoints.ConvertAll<string>(s => s.Number.ToString() + "," + s.Name)) + "\r\n";
                    }
                default:
                    {
                        return "ERR\r\nBad preset type\r\n";
                    }
            }
        }

        /// <summary>
        /// Returns the first encoder whose name equals the argument under case-sensitive,
        /// culture-free comparison, or null. Array.Find throws ArgumentNullException if the
        /// manager's encoder array is null.
        /// </summary>
        private IIngestEncoder GetEncoder(string _encoderName)
        {
            return Array.Find(this.m_IngestManager.Encoders, (IIngestEncoder _encoder) => _encoder.Name.Equals(_encoderName));
        }

        /// <summary>
        /// Wraps the plain lookup and appends "Encoder could not be found" plus "\r\n" to
        /// appendError on a miss. A null appendError suppresses the message, and the result is
        /// unchanged either way.
        /// </summary>
        private IIngestEncoder GetEncoder(string _encoderName, ref string appendError)
        {
            IIngestEncoder result = GetEncoder(_encoderName);
            if (result == null && appendError != null)
                appendError += "Encoder could not be found\r\n";

            return result;
        }

        /// <summary>
        /// Resolves a zero-based profile index on the named encoder, returning null after adding an
        /// error line when the encoder or the index is not valid. Callers pass their one-based
        /// number minus one.
        /// </summary>
        IIngestProfile GetProfile(string _encoderName, int _index, ref string appendError)
        {
            IIngestEncoder encoder = GetEncoder(_encoderName, ref appendError);

            if (encoder != null)
            {
                IIngestProfile[] profiles = encoder.Profiles;
                // Accepts 0 to Length-1: with three profiles, a caller's number 3 becomes index 2
                // and is valid, while 4 becomes 3 and is rejected, as is 0, which becomes -1.
                if (profiles != null && _index >= 0 && profiles.Length > _index)
                {
                    return profiles[_index];
                }

                appendError += "Profile index is not valid\r\n";
            }

            return null;
        }

        /// <summary>
        /// Treats a reply as failed when it is null or empty, or when it starts with "ERR". The
        /// StartsWith check is culture-sensitive but compares only this fixed ASCII prefix.
        /// </summary>
        bool isCommandSuccessful(string cmdResult)
        {
            if (string.IsNullOrEmpty(cmdResult))
                return false;

            return !cmdResult.StartsWith("ERR");
        }

        /// <summary>
        /// Picks a preview size for frame grabs. Sources narrower or shorter than 50 pixels get
        /// 320x240, widths below 340 are kept as they are, and wider sources are scaled to width
        /// 340 with the height rounded down to a multiple of 4.
        /// </summary>
        static Size calculateEncoderFrameSize(Size videoSize)
        {
            int minWidth = 320;
            int minHeight = 240;

            // Treats tiny or zero dimensions as unknown video, so a 0x0 size never reaches the
            // division below.
            if (videoSize.Width < 50 || videoSize.Height < 50)
            {
                return new Size(minWidth, minHeight);
            }
            else
            {
                // Sources already narrower than the target width are returned unchanged, so a
                // 320x240 source is grabbed at 320x240 and never upscaled.
                if (videoSize.Width < 340)
                {
                    return videoSize;
                }
                else
                {
                    // The aspect ratio fixes the height: 1920x1080 gives 1.777..., 340 / 1.777...
                    // = 191.25, and the int cast truncates it to 191.
                    double ratio = (double)videoSize.Width / (double)videoSize.Height;
                    minWidth = 340;
                    minHeight = (int)((double)minWidth / ratio);

                    // The remainder modulo 4 is subtracted to round the height down to a multiple
                    // of 4: 191 % 4 = 3 gives 188, so 1920x1080 yields 340x188, while 720x576
                    // gives exactly 272 and stays 340x272.
                    int addition = minHeight % 4;

                    if (addition != 0)
                        minHeight -= addition;

                    return new Size(minWidth, minHeight);
                }
            }
        }
    }
}
