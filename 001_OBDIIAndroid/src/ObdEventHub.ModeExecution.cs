/*
 * Routes adapter mode changes to per-mode actions and turns adapter replies into state on this
 * hub. ExecuteCurrentMode stores the incoming mode in currentMode, then runs the first branch that
 * matches it. Request branches send a command or start a request routine and write a log entry;
 * completion branches mostly check connection status, log, and report back through e.Enabled.
 * Several completion branches raise a further mode through OnOBDModeChanged, which chains
 * SET_HEADERS_OFF or READ_ECUINFORMATION_COMPLETED. ParseReply and ParseProtocolNumber read reply
 * text for the mode it answers and fill lastReply, deviceModel, voltageText, protocolName,
 * AdapterVersion, obdLinkInfo and hasSti. Later branches and replies depend on these fields, so
 * replies must arrive in mode order.
 */
using System;

namespace com.cynotec.OBDIIAndroid {
    public partial class ObdEventHub {

        /// <summary>
        /// Copies protocol status into shared fields: MilOn into isResponseValid, and DtcCount cast
        /// to int into responseCount. Both are overwritten on every call.
        /// </summary>
        private void HandleDataReceived(object sender, ProtocolEventArgs e) {
            isResponseValid = e.Protocol.MilOn;
            responseCount = (int) e.Protocol.DtcCount;
            // hasEndOfData changes only when SelectedIndex is 1. At any other index it keeps
            // whatever value an earlier call left.
            if (e.Protocol.SelectedIndex == 1) {
                hasEndOfData = e.Protocol.BitThreeSupported == StringTable.GetString(15526);
            }
        }

        /// <summary>
        /// currentMode is assigned before any branch runs, so the rest of the hub sees the new mode
        /// even when no branch matches. The if-chain stops at the first match. A mode with no
        /// branch, or with a failed guard, does nothing beyond that assignment.
        /// </summary>
        private void ExecuteCurrentMode(object sender, ObdModeEventArgs e) {
            currentMode = e.Mode;
            // RESET sets isBusy after ResetAdapter returns. The PIDS_HAVEBEENREAD branch is the
            // only place in this method that clears it again.
            if (currentMode == OBDMode.RESET) {
                // Branches that send a request stamp lastCommandTime before sending. Completion
                // branches leave it unchanged.
                lastCommandTime = DateTime.Now;
                ResetAdapter();
                isBusy = true;
                // Every LogEntry call in this method passes the same timestamp format from the
                // string table. The entries differ only in their message text.
                FileLogger.LogEntry(StringTable.GetString(12673), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.SET_PROTOCOL) {
                lastCommandTime = DateTime.Now;
                SendCommand(StringTable.GetString(12692));
                FileLogger.LogEntry(StringTable.GetString(12719), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.ECHO_OFF) {
                lastCommandTime = DateTime.Now;
                SendCommand(StringTable.GetString(12733));
                FileLogger.LogEntry(StringTable.GetString(12727), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.LINEFEED_OFF) {
                lastCommandTime = DateTime.Now;
                SendCommand(StringTable.GetString(12617));
                FileLogger.LogEntry(StringTable.GetString(12611), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            // SET_TIMEOUT calls ReportStatus instead of SendCommand, unlike the neighbouring
            // command branches.
            if (currentMode == OBDMode.SET_TIMEOUT) {
                lastCommandTime = DateTime.Now;
                ReportStatus();
                FileLogger.LogEntry(StringTable.GetString(12654), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.READ_ELMVOLTAGE) {
                lastCommandTime = DateTime.Now;
                SendCommand(StringTable.GetString(12671));
                FileLogger.LogEntry(StringTable.GetString(12665), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.READ_MANUFACTURER) {
                lastCommandTime = DateTime.Now;
                SendCommand(StringTable.GetString(12551));
                FileLogger.LogEntry(StringTable.GetString(12545), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.SET_HEADERS_ON) {
                lastCommandTime = DateTime.Now;
                SendCommand(StringTable.GetString(12584));
                FileLogger.LogEntry(StringTable.GetString(12578), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            // The completion step starts a follow-up read chosen by headerMode. It does not stamp
            // lastCommandTime. If headerMode matches none of the five cases, no read starts here.
            if (currentMode == OBDMode.SET_HEADERS_ONCOMPLETE) {
                CheckConnectionStatus();
                FileLogger.LogEntry(StringTable.GetString(12594), DateTime.Now.ToString(StringTable.GetString(14309)));
                if (headerMode == ConnectionType.OnboardMonitoring) {
                    ReadOnboardMonitoring();
                } else if (headerMode == ConnectionType.InfoTypes) {
                    ReadInfoTypes();
                } else if (headerMode == ConnectionType.OnboardMonitoringTests) {
                    ReadOnboardMonitoringTests();
                } else if (headerMode == ConnectionType.StoredTroubleCodes) {
                    ReadStoredTroubleCodes();
                } else if (headerMode == ConnectionType.PendingTroubleCodes) {
                    ReadPendingTroubleCodes();
                }
                // hasQueuedCompletion is only read here, not cleared. RequestEcuInfo therefore
                // runs after any read started above, and the flag stays set until the
                // SET_HEADERS_OFFCOMPLETE branch clears it.
                if (hasQueuedCompletion) {
                    RequestEcuInfo();
                }
                return;
            }
            if (currentMode == OBDMode.SET_HEADERS_OFF) {
                lastCommandTime = DateTime.Now;
                SendCommand(StringTable.GetString(13018));
                FileLogger.LogEntry(StringTable.GetString(13012), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            // Clears canProtocol. It also writes an extra log line for three of the header modes;
            // other header modes get only the generic entry.
            if (currentMode == OBDMode.SET_HEADERS_OFFCOMPLETE) {
                CheckConnectionStatus();
                FileLogger.LogEntry(StringTable.GetString(12938), DateTime.Now.ToString(StringTable.GetString(14309)));
                canProtocol = false;
                if (headerMode == ConnectionType.InfoTypes) {
                    FileLogger.LogEntry(StringTable.GetString(13029), DateTime.Now.ToString(StringTable.GetString(14309)));
                } else if (headerMode == ConnectionType.OnboardMonitoring) {
                    FileLogger.LogEntry(StringTable.GetString(12947), DateTime.Now.ToString(StringTable.GetString(14309)));
                } else if (headerMode == ConnectionType.StoredTroubleCodes) {
                    FileLogger.LogEntry(StringTable.GetString(12976), DateTime.Now.ToString(StringTable.GetString(14309)));
                }
                // The flag is cleared before READ_ECUINFORMATION_COMPLETED is raised. Anything
                // that runs during that raise already sees it as false, so the completion is
                // raised at most once per queued request.
                if (hasQueuedCompletion) {
                    hasQueuedCompletion = false;
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_ECUINFORMATION_COMPLETED));
                }
                return;
            }
            if (currentMode == OBDMode.READ_PIDS_0x20) {
                lastCommandTime = DateTime.Now;
                RequestPids20();
                FileLogger.LogEntry(StringTable.GetString(12886), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.READ_PIDS_0x40) {
                lastCommandTime = DateTime.Now;
                RequestPids40();
                FileLogger.LogEntry(StringTable.GetString(12898), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.READ_PIDS_0x60) {
                lastCommandTime = DateTime.Now;
                RequestPids60();
                FileLogger.LogEntry(StringTable.GetString(12814), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.READ_PIDS_0x80) {
                lastCommandTime = DateTime.Now;
                RequestPids80();
                FileLogger.LogEntry(StringTable.GetString(12826), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.READ_PIDS_0xA0) {
                lastCommandTime = DateTime.Now;
                RequestPidsA0();
                FileLogger.LogEntry(StringTable.GetString(12838), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            // All six O2 stages call BuildAndLogFrame with the current frameOffset and do not
            // stamp lastCommandTime. READ_QUERY_O2TIDS with any other o2QueryState matches no
            // branch and does nothing.
            if (currentMode == OBDMode.READ_QUERY_O2TIDS && o2QueryState == ErrorSeverity.Stage1) {
                BuildAndLogFrame(frameOffset);
                return;
            }
            if (currentMode == OBDMode.READ_QUERY_O2TIDS && o2QueryState == ErrorSeverity.Stage2) {
                BuildAndLogFrame(frameOffset);
                return;
            }
            if (currentMode == OBDMode.READ_QUERY_O2TIDS && o2QueryState == ErrorSeverity.Stage3) {
                BuildAndLogFrame(frameOffset);
                return;
            }
            if (currentMode == OBDMode.READ_QUERY_O2TIDS && o2QueryState == ErrorSeverity.Stage4) {
                BuildAndLogFrame(frameOffset);
                return;
            }
            if (currentMode == OBDMode.READ_QUERY_O2TIDS && o2QueryState == ErrorSeverity.Stage5) {
                BuildAndLogFrame(frameOffset);
                return;
            }
            if (currentMode == OBDMode.READ_QUERY_O2TIDS && o2QueryState == ErrorSeverity.Stage6) {
                BuildAndLogFrame(frameOffset);
                return;
            }
            if (currentMode == OBDMode.READ_OBDREQUIREMENTS) {
                lastCommandTime = DateTime.Now;
                SendSetupSequenceD();
                FileLogger.LogEntry(StringTable.GetString(12850), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.READ_ONBOARDMONITORINGTIDS_0x20) {
                lastCommandTime = DateTime.Now;
                RequestMonitoringTids20();
                FileLogger.LogEntry(StringTable.GetString(13272), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.READ_ONBOARDMONITORINGTIDS_0x40) {
                lastCommandTime = DateTime.Now;
                RequestMonitoringTids40();
                FileLogger.LogEntry(StringTable.GetString(13308), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.READ_ONBOARDMONITORINGTIDS_0x60) {
                lastCommandTime = DateTime.Now;
                RequestMonitoringTids60();
                FileLogger.LogEntry(StringTable.GetString(13184), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.READ_ONBOARDMONITORINGTIDS_0x80) {
                lastCommandTime = DateTime.Now;
                SendSetupSequenceA();
                FileLogger.LogEntry(StringTable.GetString(13220), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.READ_ONBOARDMONITORINGTIDS_0xA0) {
                lastCommandTime = DateTime.Now;
                SendSetupSequenceB();
                FileLogger.LogEntry(StringTable.GetString(13128), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.READ_ONBOARDMONITORINGTIDS_0xC0) {
                lastCommandTime = DateTime.Now;
                SendSetupSequenceC();
                FileLogger.LogEntry(StringTable.GetString(13128), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.DESCRIBE_PROTOCOL) {
                lastCommandTime = DateTime.Now;
                SendCommand(StringTable.GetString(13164));
                FileLogger.LogEntry(StringTable.GetString(13158), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.DESCRIBE_PROTOCOL_BYNUMBER) {
                lastCommandTime = DateTime.Now;
                SendCommand(StringTable.GetString(13169));
                FileLogger.LogEntry(StringTable.GetString(13064), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.READ_DTCSMIL_WHILEINITIALIZING) {
                ResetCommandState();
                FileLogger.LogEntry(StringTable.GetString(13097), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.READ_FREEZEFRAMEPIDS_0x20) {
                lastCommandTime = DateTime.Now;
                SendSetupSequenceE();
                FileLogger.LogEntry(StringTable.GetString(11485), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.READ_FREEZEFRAMEPIDS_0x40) {
                lastCommandTime = DateTime.Now;
                SendSetupSequenceF();
                FileLogger.LogEntry(StringTable.GetString(11516), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.READ_FREEZEFRAMEPIDS_0x60) {
                lastCommandTime = DateTime.Now;
                SendSetupSequenceG();
                FileLogger.LogEntry(StringTable.GetString(11423), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            // READ_WAKEUP sends the same request routine as READ_PIDS_0x20 and differs only in its
            // log entry.
            if (currentMode == OBDMode.READ_WAKEUP) {
                lastCommandTime = DateTime.Now;
                RequestPids20();
                FileLogger.LogEntry(StringTable.GetString(11454), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            // isBusy is cleared here, ending the busy period that RESET started. lastCommandTime
            // is stamped even though no request is sent.
            if (currentMode == OBDMode.PIDS_HAVEBEENREAD) {
                isBusy = false;
                lastCommandTime = DateTime.Now;
                // When hasPendingInit is set, the selected PIDs are updated, the read state is
                // reset, and e.Enabled returns true. This path skips the status check, the log
                // entry and the sort.
                if (hasPendingInit) {
                    UpdateSelectedPids();
                    ResetReadState();
                    e.Enabled = true;
                    return;
                }
                CheckConnectionStatus();
                FileLogger.LogEntry(StringTable.GetString(11338), DateTime.Now.ToString(StringTable.GetString(14309)));
                // On the normal path e.Enabled returns false, and pidList is re-sorted by PID id
                // after status has been checked and logged.
                e.Enabled = false;
                pidList.SortByPidId();
                return;
            }
            if (currentMode == OBDMode.READ_SENSORS) {
                ProcessParameterList();
                return;
            }
            if (currentMode == OBDMode.READ_FREEZEFRAME) {
                SendSensorRequests();
                return;
            }
            if (currentMode == OBDMode.READ_FREEZEFRAMECOMPLETE) {
                CheckConnectionStatus();
                FileLogger.LogEntry(StringTable.GetString(11345), DateTime.Now.ToString(StringTable.GetString(14309)));
                e.Enabled = false;
                return;
            }
            // READ_CANCEL does nothing here beyond the currentMode assignment made at the top.
            if (currentMode == OBDMode.READ_CANCEL) {
                return;
            }
            if (currentMode == OBDMode.READ_STOP) {
                FileLogger.LogEntry(StringTable.GetString(11383), DateTime.Now.ToString(StringTable.GetString(14309)));
                CheckConnectionStatus();
                return;
            }
            if (currentMode == OBDMode.READ_DTCSMIL) {
                ResetCommandState();
                FileLogger.LogEntry(StringTable.GetString(11287), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.PROCESSED_DTCSMIL) {
                CheckConnectionStatus();
                FileLogger.LogEntry(StringTable.GetString(11324), DateTime.Now.ToString(StringTable.GetString(14309)));
                e.Enabled = false;
                return;
            }
            // The three trouble-code request branches each start their own routine and log it.
            // None of them stamps lastCommandTime.
            if (currentMode == OBDMode.READ_TROUBLESCODES03) {
                SendStartupHeader();
                FileLogger.LogEntry(StringTable.GetString(11719), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.READ_TROUBLESCODES07) {
                SendKeepAlive();
                FileLogger.LogEntry(StringTable.GetString(11735), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.READ_TROUBLESCODES0A) {
                SendDtcRequest();
                FileLogger.LogEntry(StringTable.GetString(11751), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            // Both the CAN completion and the 0A completion skip CheckConnectionStatus. They set
            // e.Enabled to false and chain straight to SET_HEADERS_OFF, which later reaches
            // SET_HEADERS_OFFCOMPLETE.
            if (currentMode == OBDMode.READ_TROUBLESCODESREADCOMPLETE_CAN) {
                FileLogger.LogEntry(StringTable.GetString(11767), DateTime.Now.ToString(StringTable.GetString(14309)));
                e.Enabled = false;
                OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_HEADERS_OFF));
                return;
            }
            // The other trouble-code completion checks status and stops without raising a further
            // mode.
            if (currentMode == OBDMode.READ_TROUBLESCODESREADCOMPLETE) {
                CheckConnectionStatus();
                FileLogger.LogEntry(StringTable.GetString(11675), DateTime.Now.ToString(StringTable.GetString(14309)));
                e.Enabled = false;
                return;
            }
            if (currentMode == OBDMode.READ_TROUBLESCODES_0A_READCOMPLETE) {
                FileLogger.LogEntry(StringTable.GetString(11683), DateTime.Now.ToString(StringTable.GetString(14309)));
                e.Enabled = false;
                OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_HEADERS_OFF));
                return;
            }
            // pidList is looked up by byte key. Key 19 is checked first, so when both 19 and 29
            // are present only SendEcuQuery runs. When neither is present, only the log entry is
            // written.
            if (currentMode == OBDMode.READ_O2SENSORLOCATION) {
                if (pidList[(byte) 19] != null) {
                    SendEcuQuery();
                } else if (pidList[(byte) 29] != null) {
                    SendTimingConfig();
                }
                FileLogger.LogEntry(StringTable.GetString(11585), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.READ_O2SENSORS) {
                SendDataItemRequests();
                return;
            }
            if (currentMode == OBDMode.READ_O2SENSORSCOMPLETE) {
                CheckConnectionStatus();
                FileLogger.LogEntry(StringTable.GetString(11620), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.READ_ONBOARDMONITORING) {
                SendResponseRequests();
                return;
            }
            if (currentMode == OBDMode.READ_ONBOARDMONITORINGCOMPLETE) {
                CheckConnectionStatus();
                FileLogger.LogEntry(StringTable.GetString(12947), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            // This branch writes no log entry. Its completion mode, OBD_TROUBLECODESCLEARED, logs
            // and sets e.Enabled to false.
            if (currentMode == OBDMode.CLEAR_TROUBLECODES) {
                SendVinRequest();
                return;
            }
            if (currentMode == OBDMode.OBD_TROUBLECODESCLEARED) {
                CheckConnectionStatus();
                FileLogger.LogEntry(StringTable.GetString(11533), DateTime.Now.ToString(StringTable.GetString(14309)));
                e.Enabled = false;
                return;
            }
            if (currentMode == OBDMode.READ_INFOTYPES_0x20) {
                SendAdapterReset();
                return;
            }
            if (currentMode == OBDMode.READ_INFOTYPES) {
                SendCodeRequests();
                return;
            }
            if (currentMode == OBDMode.READ_INFOTYPESCOMPLETE) {
                CheckConnectionStatus();
                FileLogger.LogEntry(StringTable.GetString(13029), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.READ_ONBOARDSYSTEMTEST_0x20) {
                SendExtendedSetup();
                return;
            }
            if (currentMode == OBDMode.READ_ONBOARDMONITORINGTESTS) {
                SendSecondaryRequests();
                return;
            }
            if (currentMode == OBDMode.READ_ONBOARDMONITORINGTESTSCOMPLETE) {
                CheckConnectionStatus();
                FileLogger.LogEntry(StringTable.GetString(11565), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.SET_ELMSPACES_OFF) {
                ReportUnsupportedMode();
                return;
            }
            if (currentMode == OBDMode.SET_ELMSPACES_OFF_COMPLETED) {
                CheckConnectionStatus();
                FileLogger.LogEntry(StringTable.GetString(11972), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.READ_ECUINFORMATION) {
                RunDefaultSequence();
                return;
            }
            // Reached either directly or through the raise in the SET_HEADERS_OFFCOMPLETE branch.
            // It only reports e.Enabled as false and logs.
            if (currentMode == OBDMode.READ_ECUINFORMATION_COMPLETED) {
                e.Enabled = false;
                FileLogger.LogEntry(StringTable.GetString(12009), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }
            if (currentMode == OBDMode.SET_CANRECEIVEADDRESS) {
                ReportWarnings();
                return;
            }
            if (currentMode == OBDMode.SET_CANRECEIVEADDRESS_COMPLETED) {
                // canReceiveAddresses must hold at least one element, and its first element must
                // be a string or null; indexing an empty list throws. A null first element is
                // joined as empty text by string.Concat. The read state is reset only after the
                // log entry is written.
                FileLogger.LogEntry(string.Concat(StringTable.GetString(11912), (string) canReceiveAddresses[0]), DateTime.Now.ToString(StringTable.GetString(14309)));
                ResetReadState();
                return;
            }
            if (currentMode == OBDMode.SET_NON_CANRECEIVEADDRESS) {
                ReportErrors();
                return;
            }
            if (currentMode == OBDMode.SET_NON_CANRECEIVEADDRESS_COMPLETED) {
                // Same rule as the CAN branch, applied to distinctIds: at least one element is
                // needed, and the first one is cast to string for the log entry.
                FileLogger.LogEntry(string.Concat(StringTable.GetString(11931), (string) distinctIds[0]), DateTime.Now.ToString(StringTable.GetString(14309)));
                ResetReadState();
                return;
            }
            if (currentMode == OBDMode.SET_CANRECEIVEADDRESS_NULL) {
                FileLogger.LogEntry(StringTable.GetString(11966), DateTime.Now.ToString(StringTable.GetString(14309)));
                ReportBusError();
                return;
            }
            // With no CAN receive address set, the flow chains to SET_HEADERS_OFF. The non-CAN
            // counterpart below calls ResetState instead.
            if (currentMode == OBDMode.SET_CANRECEIVEADDRESS_NULL_COMPLETED) {
                FileLogger.LogEntry(StringTable.GetString(11840), DateTime.Now.ToString(StringTable.GetString(14309)));
                OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_HEADERS_OFF));
                return;
            }
            if (currentMode == OBDMode.SET_NON_CANRECEIVEADDRESS_NULL) {
                FileLogger.LogEntry(StringTable.GetString(11896), DateTime.Now.ToString(StringTable.GetString(14309)));
                ReportBusyError();
                return;
            }
            if (currentMode == OBDMode.SET_NON_CANRECEIVEADDRESS_NULL_COMPLETED) {
                FileLogger.LogEntry(StringTable.GetString(11798), DateTime.Now.ToString(StringTable.GetString(14309)));
                ResetState();
                return;
            }
            if (currentMode == OBDMode.READ_OBDLINK_STI) {
                FileLogger.LogEntry(StringTable.GetString(12234), DateTime.Now.ToString(StringTable.GetString(14309)));
                ReportNoData();
                return;
            }
            if (currentMode == OBDMode.READ_DEVICE_IDENTIFIER) {
                FileLogger.LogEntry(StringTable.GetString(12251), DateTime.Now.ToString(StringTable.GetString(14309)));
                ReportInvalidResponse();
                return;
            }
            // StartKeepAlive runs before SendHeaderSetup.
            if (currentMode == OBDMode.KEEP_ALIVE) {
                FileLogger.LogEntry(StringTable.GetString(12261), DateTime.Now.ToString(StringTable.GetString(14309)));
                StartKeepAlive();
                SendHeaderSetup();
                return;
            }
            // Last branch of the chain, so it needs no return. END_KEEP_ALIVE only logs and stops
            // the keep-alive.
            if (currentMode == OBDMode.END_KEEP_ALIVE) {
                FileLogger.LogEntry(StringTable.GetString(12277), DateTime.Now.ToString(StringTable.GetString(14309)));
                StopKeepAlive();
            }
        }

        /// <summary>
        /// Handles only DESCRIBE_PROTOCOL_BYNUMBER replies. ParseReply also sets AdapterVersion for
        /// this mode, so both handlers can write it.
        /// </summary>
        private void ParseProtocolNumber(object sender, ResponseEventArgs e) {
            if (e.Mode != OBDMode.DESCRIBE_PROTOCOL_BYNUMBER) {
                return;
            }
            string response = e.Response;
            // If the marker appears anywhere in the reply, exactly one leading character is
            // dropped, whatever the marker's position. For example, a two-character reply becomes
            // one character before parsing.
            if (response.IndexOf(StringTable.GetString(12164)) >= 0) {
                response = response.Substring(1);
            }
            int protocolNumber;
            // The reply is rejected if it contains the second marker or is not a whole integer.
            // For example, "6" parses to 6 and AdapterVersion becomes (ObdProtocol)6. The enum
            // cast accepts any int, including values with no named member.
            if (response.IndexOf(StringTable.GetString(12180)) != -1 || !int.TryParse(response, out protocolNumber)) {
                return;
            }
            AdapterVersion = (ObdProtocol) protocolNumber;
        }

        /// <summary>
        /// Dispatches on the mode the reply answers. Each branch writes at most a few fields and
        /// returns; a reply for any other mode changes nothing.
        /// </summary>
        private void ParseReply(object sender, MessageEventArgs2 e) {
            if (e.Mode == OBDMode.RESET) {
                // The non-short-circuit | evaluates all three searches; any one match is enough.
                // lastReply is stored before the four version checks run, and all four checks are
                // always evaluated because | is used there too.
                if (e.Message.IndexOf(StringTable.GetString(12162)) >= 0 | e.Message.IndexOf(StringTable.GetString(12758)) >= 0 | e.Message.IndexOf(StringTable.GetString(12743)) >= 0) {
                    lastReply = e.Message;
                    isActive2 = IsVersionAtLeast13() | IsVersion13() | IsVersionAtLeast21() | IsVersionAtLeast2();
                }
                // This repeats one of the markers from the test above. A reply containing it
                // passes both tests, so it sets isActive2 and also hasDtcs. A reply with no marker
                // leaves lastReply and both flags unchanged.
                if (e.Message.IndexOf(StringTable.GetString(12758)) >= 0) {
                    lastReply = e.Message;
                    hasDtcs = IsVersion11();
                }
                return;
            }
            if (e.Mode == OBDMode.READ_ELMVOLTAGE) {
                // e.Message must be non-empty, because Substring(0, 1) throws on an empty string.
                // When the first character equals the marker, a fixed text from the string table
                // replaces the reply.
                if (e.Message.Substring(0, 1) == StringTable.GetString(12190)) {
                    voltageText = StringTable.GetString(12188);
                    return;
                }
                voltageText = e.Message;
                return;
            }
            if (e.Mode == OBDMode.READ_MANUFACTURER) {
                // Same first-character rule as the voltage branch, here for deviceModel. The
                // READ_OBDLINK_STI branch later compares deviceModel, so this reply must be parsed
                // before that one.
                if (e.Message.Substring(0, 1) == StringTable.GetString(12190)) {
                    deviceModel = StringTable.GetString(12188);
                    return;
                }
                deviceModel = e.Message;
                return;
            }
            if (e.Mode == OBDMode.DESCRIBE_PROTOCOL) {
                // Replies containing the rejection marker leave protocolName at its previous
                // value.
                if (e.Message.IndexOf(StringTable.GetString(12180)) != -1) {
                    return;
                }
                string protocol = e.Message;
                if (protocol.IndexOf(StringTable.GetString(12177)) >= 0) {
                    // If the separator is missing, IndexOf returns -1 and Substring(0) keeps the
                    // whole text before trimming. If the separator sits at index 4, the text from
                    // index 5 onward is kept.
                    int separatorIndex = protocol.IndexOf(StringTable.GetString(12179));
                    protocol = protocol.Substring(separatorIndex + 1).Trim();
                }
                protocolName = protocol;
                return;
            }
            if (e.Mode == OBDMode.DESCRIBE_PROTOCOL_BYNUMBER) {
                if (e.Message.IndexOf(StringTable.GetString(12180)) != -1) {
                    return;
                }
                // A leading digit means the whole message is converted to int. Convert.ToInt32
                // throws if any later character is not a digit, and an empty message makes
                // char.IsNumber throw.
                if (char.IsNumber(e.Message, 0)) {
                    AdapterVersion = (ObdProtocol) Convert.ToInt32(e.Message);
                    return;
                }
                // AdapterVersion falls back to Automatic only when all three hold: the message is
                // exactly one character, that character is the marker, and lastReply, stored by
                // the RESET branch, equals one specific table string. Otherwise the value is
                // unchanged.
                if (e.Message.Length != 1 || !(e.Message.Substring(0, 1) == StringTable.GetString(12190)) || !(lastReply == StringTable.GetString(12202))) {
                    return;
                }
                AdapterVersion = ObdProtocol.Automatic;
                return;
            }
            if (e.Mode == OBDMode.READ_OBDLINK_STI) {
                // Replies containing neither marker are ignored and leave obdLinkInfo as it was.
                if (e.Message.IndexOf(StringTable.GetString(12222)) < 0 && e.Message.IndexOf(StringTable.GetString(12214)) < 0) {
                    return;
                }
                // This test depends on lastReply from the RESET reply and deviceModel from the
                // READ_MANUFACTURER reply, so both must already be parsed. When they do not match,
                // obdLinkInfo is emptied.
                if (lastReply == StringTable.GetString(12210) && deviceModel == StringTable.GetString(12103)) {
                    // The first marker is checked first and the reply is stored unchanged. A reply
                    // with only the second marker is stored with a fixed table prefix added in
                    // front.
                    if (e.Message.IndexOf(StringTable.GetString(12222)) >= 0) {
                        obdLinkInfo = e.Message;
                        return;
                    }
                    if (e.Message.IndexOf(StringTable.GetString(12214)) >= 0) {
                        obdLinkInfo = StringTable.GetString(12116) + e.Message;
                    }
                    return;
                }
                obdLinkInfo = string.Empty;
                return;
            }
            if (e.Mode == OBDMode.READ_DEVICE_IDENTIFIER) {
                // hasSti is recomputed on every reply in this mode: true if the marker appears
                // anywhere in the message, otherwise false.
                hasSti = e.Message.IndexOf(StringTable.GetString(12141)) >= 0;
            }
        }
    }
}
