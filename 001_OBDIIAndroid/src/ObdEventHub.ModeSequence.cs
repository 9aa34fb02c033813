/*
 * Runs the adapter's command sequence as a state machine. ProcessResponses takes one queued reply
 * and routes it by connectionInfo, adapter protocol and currentMode, either to a forwarding event
 * or to a parser, and then calls AdvanceMode. AdvanceMode maps the current OBDMode to the next one
 * and announces it through OnOBDModeChanged. The initialization chain runs from RESET through
 * protocol setup, adapter queries, supported-PID blocks, monitor and info-type blocks, protocol
 * description, freeze-frame blocks and an O2 retry loop, ending at PIDS_HAVEBEENREAD; other modes
 * form short loops or one-step completions. AdvanceMode reads shared fields such as pidList, the
 * loop cursors, canProtocol, linkEstablished and o2QueryState, and writes o2QueryState,
 * frameOffset and modeIndex, while NextResponseLength gates the work by peeking at the head of
 * responseQueue.
 */
using System;
using System.Linq;
using System.Text;

// Namespace declaration statement.
namespace com.cynotec.OBDIIAndroid
{
    public partial class ObdEventHub
    {
        /// <summary>
        /// Picks the successor of currentMode and raises it with OnOBDModeChanged; every branch
        /// raises at most one mode change per call. A mode with no case here, or a case whose guard
        /// fails (for example an empty pidList during the PID block reads), raises nothing from
        /// this method. Whether another block request follows is decided only by the boolean
        /// results of helpers such as HasBlockAt32, HasRequestSlot32 and HasResponseSlot32.
        /// </summary>
        private void AdvanceMode()
        {
            switch (currentMode)
            {
                // RESET through READ_DEVICE_IDENTIFIER form a fixed chain with no conditions: each
                // finished step raises the next setup command in turn.
                case OBDMode.RESET:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_PROTOCOL));
                    break;
                case OBDMode.SET_PROTOCOL:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.ECHO_OFF));
                    break;
                case OBDMode.ECHO_OFF:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.LINEFEED_OFF));
                    break;
                case OBDMode.LINEFEED_OFF:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_TIMEOUT));
                    break;
                case OBDMode.SET_TIMEOUT:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_ELMVOLTAGE));
                    break;
                case OBDMode.READ_ELMVOLTAGE:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_DEVICE_IDENTIFIER));
                    break;
                case OBDMode.READ_DEVICE_IDENTIFIER:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_MANUFACTURER));
                    break;
                case OBDMode.READ_MANUFACTURER:
                    // After the manufacturer query, the extra READ_OBDLINK_STI step is inserted
                    // only when both lastReply and deviceModel equal specific table strings; in
                    // every other case the sequence goes straight to the first supported-PID
                    // block.
                    if (lastReply == StringTable.GetString(12210) && deviceModel == StringTable.GetString(12103))
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_OBDLINK_STI));
                    else
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_PIDS_0x20));
                    break;
                // The extra step rejoins the chain at the same point that the other branch of
                // READ_MANUFACTURER reaches.
                case OBDMode.READ_OBDLINK_STI:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_PIDS_0x20));
                    break;
                case OBDMode.READ_PIDS_0x20:
                    // Each supported-PID block read continues only while pidList holds entries;
                    // with an empty list no mode is raised and the chain stops here.
                    if (pidList.Count > 0)
                    {
                        // When HasBlockAt32 returns true the next block (0x40) is requested;
                        // otherwise the block reads end and READ_OBDREQUIREMENTS follows.
                        if (HasBlockAt32())
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_PIDS_0x40));
                        else
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_OBDREQUIREMENTS));
                    }
                    break;
                case OBDMode.READ_PIDS_0x40:
                    if (pidList.Count > 0)
                    {
                        // Same pattern one block later, with HasBlockAt64 deciding between the
                        // 0x60 block and READ_OBDREQUIREMENTS.
                        if (HasBlockAt64())
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_PIDS_0x60));
                        else
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_OBDREQUIREMENTS));
                    }
                    break;
                case OBDMode.READ_PIDS_0x60:
                    if (pidList.Count > 0)
                    {
                        // HasBlockAt96 decides between the 0x80 block and READ_OBDREQUIREMENTS.
                        if (HasBlockAt96())
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_PIDS_0x80));
                        else
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_OBDREQUIREMENTS));
                    }
                    break;
                case OBDMode.READ_PIDS_0x80:
                    if (pidList.Count > 0)
                    {
                        // HasBlockAt128 decides between the 0xA0 block and READ_OBDREQUIREMENTS.
                        if (HasBlockAt128())
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_PIDS_0xA0));
                        else
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_OBDREQUIREMENTS));
                    }
                    break;
                case OBDMode.READ_PIDS_0xA0:
                    // 0xA0 is the last block in this chain, so with a non-empty pidList it always
                    // moves on to READ_OBDREQUIREMENTS without a further check.
                    if (pidList.Count > 0)
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_OBDREQUIREMENTS));
                    break;
                case OBDMode.READ_OBDREQUIREMENTS:
                    // ApplyLinkSettings is called every time this case runs, and
                    // HasPendingConnection is called only when the first returned true, because
                    // the else-if chain stops at the first match. A false first result or a true
                    // second result leads to READ_O2SENSORLOCATION; otherwise infoTypesSupported
                    // chooses between the monitor-ID blocks and the info-type read.
                    if (!ApplyLinkSettings())
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_O2SENSORLOCATION));
                    else if (HasPendingConnection())
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_O2SENSORLOCATION));
                    else if (!infoTypesSupported)
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_ONBOARDMONITORINGTIDS_0x20));
                    else
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_INFOTYPES_0x20));
                    break;
                case OBDMode.READ_O2SENSORLOCATION:
                    // Repeats the infoTypesSupported decision from READ_OBDREQUIREMENTS once the
                    // sensor-location step is done: false visits the monitor-ID blocks first, true
                    // goes directly to READ_INFOTYPES_0x20.
                    if (!infoTypesSupported)
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_ONBOARDMONITORINGTIDS_0x20));
                    else
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_INFOTYPES_0x20));
                    break;
                case OBDMode.READ_ONBOARDMONITORINGTIDS_0x20:
                    // Unlike the later monitor-ID blocks, the first one still moves on to
                    // READ_INFOTYPES_0x20 when onboardMonitorTidList is empty, so an empty list
                    // does not stop the sequence at this point.
                    if (onboardMonitorTidList.Count > 0)
                    {
                        // HasRequestSlot32 returning true asks for the 0x40 block; false ends the
                        // monitor-ID reads.
                        if (HasRequestSlot32())
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_ONBOARDMONITORINGTIDS_0x40));
                        else
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_INFOTYPES_0x20));
                    }
                    else
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_INFOTYPES_0x20));
                    break;
                case OBDMode.READ_ONBOARDMONITORINGTIDS_0x40:
                    // From 0x40 on, an empty onboardMonitorTidList raises no mode at all;
                    // otherwise each HasRequestSlot helper decides between the next block and
                    // READ_INFOTYPES_0x20.
                    if (onboardMonitorTidList.Count > 0)
                    {
                        if (HasRequestSlot64())
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_ONBOARDMONITORINGTIDS_0x60));
                        else
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_INFOTYPES_0x20));
                    }
                    break;
                case OBDMode.READ_ONBOARDMONITORINGTIDS_0x60:
                    if (onboardMonitorTidList.Count > 0)
                    {
                        if (HasRequestSlot96())
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_ONBOARDMONITORINGTIDS_0x80));
                        else
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_INFOTYPES_0x20));
                    }
                    break;
                case OBDMode.READ_ONBOARDMONITORINGTIDS_0x80:
                    if (onboardMonitorTidList.Count > 0)
                    {
                        if (HasRequestSlot128())
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_ONBOARDMONITORINGTIDS_0xA0));
                        else
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_INFOTYPES_0x20));
                    }
                    break;
                case OBDMode.READ_ONBOARDMONITORINGTIDS_0xA0:
                    if (onboardMonitorTidList.Count > 0)
                    {
                        if (HasRequestSlot160())
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_ONBOARDMONITORINGTIDS_0xC0));
                        else
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_INFOTYPES_0x20));
                    }
                    break;
                case OBDMode.READ_ONBOARDMONITORINGTIDS_0xC0:
                    // 0xC0 is the last monitor-ID block, and with a non-empty list it always
                    // continues to the info-type read.
                    if (onboardMonitorTidList.Count > 0)
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_INFOTYPES_0x20));
                    break;
                case OBDMode.READ_INFOTYPES_0x20:
                    // From the info-type read through READ_DTCSMIL_WHILEINITIALIZING the chain is
                    // fixed again, one step per completed command.
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_ONBOARDSYSTEMTEST_0x20));
                    break;
                case OBDMode.READ_ONBOARDSYSTEMTEST_0x20:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.DESCRIBE_PROTOCOL));
                    break;
                case OBDMode.DESCRIBE_PROTOCOL:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.DESCRIBE_PROTOCOL_BYNUMBER));
                    break;
                case OBDMode.DESCRIBE_PROTOCOL_BYNUMBER:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_DTCSMIL_WHILEINITIALIZING));
                    break;
                case OBDMode.READ_DTCSMIL_WHILEINITIALIZING:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_FREEZEFRAMEPIDS_0x20));
                    break;
                case OBDMode.READ_FREEZEFRAMEPIDS_0x20:
                    // When no further freeze-frame block is needed, or freezeFramePidList is
                    // empty, linkEstablished decides the exit: false enters the READ_QUERY_O2TIDS
                    // loop and true finishes with PIDS_HAVEBEENREAD.
                    if (freezeFramePidList.Count > 0)
                    {
                        // HasResponseSlot32 returning true requests the 0x40 freeze-frame block.
                        if (HasResponseSlot32())
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_FREEZEFRAMEPIDS_0x40));
                        else
                        {
                            if (!linkEstablished)
                                OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_QUERY_O2TIDS));
                            else
                                OnOBDModeChanged(new ObdModeEventArgs(OBDMode.PIDS_HAVEBEENREAD));
                        }
                    }
                    else
                    {
                        if (!linkEstablished)
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_QUERY_O2TIDS));
                        else
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.PIDS_HAVEBEENREAD));
                    }
                    break;
                case OBDMode.READ_FREEZEFRAMEPIDS_0x40:
                    // From 0x40 on, an empty freezeFramePidList raises no mode; HasResponseSlot64
                    // chooses between the 0x60 block and the linkEstablished exit.
                    if (freezeFramePidList.Count > 0)
                    {
                        if (HasResponseSlot64())
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_FREEZEFRAMEPIDS_0x60));
                        else
                        {
                            if (!linkEstablished)
                                OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_QUERY_O2TIDS));
                            else
                                OnOBDModeChanged(new ObdModeEventArgs(OBDMode.PIDS_HAVEBEENREAD));
                        }
                    }
                    break;
                case OBDMode.READ_FREEZEFRAMEPIDS_0x60:
                    // 0x60 is the last freeze-frame block, so a non-empty list goes straight to
                    // the linkEstablished exit without a slot check.
                    if (freezeFramePidList.Count > 0)
                    {
                        if (!linkEstablished)
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_QUERY_O2TIDS));
                        else
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.PIDS_HAVEBEENREAD));
                    }
                    break;
                case OBDMode.READ_QUERY_O2TIDS:
                    // o2QueryState counts retries of the O2 query. Each time
                    // GetLastMeasurementFlag returns true, the state steps up one level (None,
                    // Low, Medium, High, Critical, Fatal), a table message is logged and
                    // READ_QUERY_O2TIDS is raised again. When the flag is false, the state drops
                    // back to None and the loop moves to the next frameOffset.
                    if (o2QueryState == ErrorSeverity.None)
                    {
                        // A non-empty codeStore selects the frame-stepping path; otherwise
                        // measurements decides, further below.
                        if (codeStore.Count > 0)
                        {
                            if (GetLastMeasurementFlag())
                            {
                                FileLogger.LogEntry(StringTable.GetString(12158),
                                    System.DateTime.Now.ToString(StringTable.GetString(14309)));
                                o2QueryState = ErrorSeverity.Low;
                                OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_QUERY_O2TIDS));
                            }
                            else
                            {
                                // A false flag finishes the current frame: the retry level is
                                // cleared, frameOffset advances and is logged, modeIndex restarts
                                // at 0, and ResetFrames runs before the next query is decided.
                                o2QueryState = ErrorSeverity.None;
                                frameOffset++;
                                FileLogger.LogEntry(StringTable.GetString(12045) + frameOffset.ToString(),
                                    System.DateTime.Now.ToString(StringTable.GetString(14309)));
                                modeIndex = 0;

                                ResetFrames();

                                // With a deviceConnection.Count of 2, offset 0 becomes 1 and the
                                // query repeats; then 1 becomes 2 and the sequence ends with
                                // PIDS_HAVEBEENREAD.
                                if (frameOffset < deviceConnection.Count)
                                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_QUERY_O2TIDS));
                                else
                                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.PIDS_HAVEBEENREAD));
                            }
                        }
                        else
                        {
                            // Without codeStore entries there is no frame stepping. A set flag
                            // still starts the retry ladder, but a clear flag or an empty
                            // measurements list ends the sequence at once and leaves frameOffset
                            // unchanged.
                            if (measurements.Count > 0)
                            {
                                if (GetLastMeasurementFlag())
                                {
                                    FileLogger.LogEntry(StringTable.GetString(12158),
                                        System.DateTime.Now.ToString(StringTable.GetString(14309)));
                                    o2QueryState = ErrorSeverity.Low;
                                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_QUERY_O2TIDS));
                                }
                                else
                                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.PIDS_HAVEBEENREAD));
                            }
                            else
                                OnOBDModeChanged(new ObdModeEventArgs(OBDMode.PIDS_HAVEBEENREAD));
                        }
                    }
                    else if (o2QueryState == ErrorSeverity.Low)
                    {
                        // Low, Medium, High and Critical offer the same two outcomes as None with
                        // codeStore entries: escalate one level and query again, or reset and move
                        // to the next frame. These branches check neither codeStore nor
                        // measurements.
                        if (GetLastMeasurementFlag())
                        {
                            FileLogger.LogEntry(StringTable.GetString(12075),
                                System.DateTime.Now.ToString(StringTable.GetString(14309)));
                            o2QueryState = ErrorSeverity.Medium;
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_QUERY_O2TIDS));
                        }
                        else
                        {
                            o2QueryState = ErrorSeverity.None;
                            frameOffset++;
                            FileLogger.LogEntry(StringTable.GetString(12045) + frameOffset.ToString(),
                                System.DateTime.Now.ToString(StringTable.GetString(14309)));
                            modeIndex = 0;

                            ResetFrames();

                            if (frameOffset < deviceConnection.Count)
                                OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_QUERY_O2TIDS));
                            else
                                OnOBDModeChanged(new ObdModeEventArgs(OBDMode.PIDS_HAVEBEENREAD));
                        }
                    }
                    else if (o2QueryState == ErrorSeverity.Medium)
                    {
                        // Medium escalates to High on a set flag and otherwise moves to the next
                        // frame like the other levels.
                        if (GetLastMeasurementFlag())
                        {
                            FileLogger.LogEntry(StringTable.GetString(12086),
                                System.DateTime.Now.ToString(StringTable.GetString(14309)));
                            o2QueryState = ErrorSeverity.High;
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_QUERY_O2TIDS));
                        }
                        else
                        {
                            o2QueryState = ErrorSeverity.None;
                            frameOffset++;
                            FileLogger.LogEntry(StringTable.GetString(12045) + frameOffset.ToString(),
                                System.DateTime.Now.ToString(StringTable.GetString(14309)));
                            modeIndex = 0;

                            ResetFrames();

                            if (frameOffset < deviceConnection.Count)
                                OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_QUERY_O2TIDS));
                            else
                                OnOBDModeChanged(new ObdModeEventArgs(OBDMode.PIDS_HAVEBEENREAD));
                        }
                    }
                    else if (o2QueryState == ErrorSeverity.High)
                    {
                        // High escalates to Critical on a set flag.
                        if (GetLastMeasurementFlag())
                        {
                            FileLogger.LogEntry(StringTable.GetString(10437),
                                System.DateTime.Now.ToString(StringTable.GetString(14309)));
                            o2QueryState = ErrorSeverity.Critical;
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_QUERY_O2TIDS));
                        }
                        else
                        {
                            o2QueryState = ErrorSeverity.None;
                            frameOffset++;
                            FileLogger.LogEntry(StringTable.GetString(12045) + frameOffset.ToString(),
                                System.DateTime.Now.ToString(StringTable.GetString(14309)));
                            modeIndex = 0;

                            ResetFrames();

                            if (frameOffset < deviceConnection.Count)
                                OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_QUERY_O2TIDS));
                            else
                                OnOBDModeChanged(new ObdModeEventArgs(OBDMode.PIDS_HAVEBEENREAD));
                        }
                    }
                    else if (o2QueryState == ErrorSeverity.Critical)
                    {
                        // Critical is the last level that escalates. Once o2QueryState is Fatal,
                        // none of the branches above match, so a further pass through this case
                        // raises no mode.
                        if (GetLastMeasurementFlag())
                        {
                            FileLogger.LogEntry(StringTable.GetString(10448),
                                System.DateTime.Now.ToString(StringTable.GetString(14309)));
                            o2QueryState = ErrorSeverity.Fatal;
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_QUERY_O2TIDS));
                        }
                        else
                        {
                            o2QueryState = ErrorSeverity.None;
                            frameOffset++;
                            FileLogger.LogEntry(StringTable.GetString(12045) + frameOffset.ToString(),
                                System.DateTime.Now.ToString(StringTable.GetString(14309)));
                            modeIndex = 0;

                            ResetFrames();

                            if (frameOffset < deviceConnection.Count)
                                OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_QUERY_O2TIDS));
                            else
                                OnOBDModeChanged(new ObdModeEventArgs(OBDMode.PIDS_HAVEBEENREAD));
                        }
                    }
                    break;
                case OBDMode.READ_SENSORS:
                    // READ_SENSORS repeats itself for as long as isActive is true; once it is
                    // false, no mode is raised and the repetition stops with no follow-up mode.
                    if (isActive)
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_SENSORS));
                    break;
                case OBDMode.READ_CANCEL:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_STOP));
                    break;
                case OBDMode.READ_DTCSMIL:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.PROCESSED_DTCSMIL));
                    break;
                case OBDMode.READ_TROUBLESCODES03:
                    // Trouble-code reads run 03 and then 07; the completion mode raised after 07
                    // depends on canProtocol.
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_TROUBLESCODES07));
                    break;
                case OBDMode.READ_TROUBLESCODES07:
                    if (canProtocol)
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_TROUBLESCODESREADCOMPLETE_CAN));
                    else
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_TROUBLESCODESREADCOMPLETE));
                    break;
                case OBDMode.READ_TROUBLESCODES0A:
                    // Mode 0A has a completion step only on CAN protocols; on other protocols
                    // nothing is raised here.
                    if (canProtocol)
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_TROUBLESCODES_0A_READCOMPLETE));
                    break;
                // Both CAN completion modes finish by turning headers off.
                case OBDMode.READ_TROUBLESCODESREADCOMPLETE_CAN:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_HEADERS_OFF));
                    break;
                case OBDMode.READ_TROUBLESCODES_0A_READCOMPLETE:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_HEADERS_OFF));
                    break;
                case OBDMode.READ_O2SENSORS:
                    // The read loops from here on repeat their own mode while a cursor is below
                    // its list count. AdvanceMode never moves these cursors itself, so a loop ends
                    // only once the cursor reaches the count. For example, dataIndex 3 with 3
                    // dataItems raises READ_O2SENSORSCOMPLETE.
                    if (dataIndex < dataItems.Count)
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_O2SENSORS));
                    else
                    {
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_O2SENSORSCOMPLETE));
                    }
                    break;
                case OBDMode.READ_ONBOARDMONITORING:
                    if (monitorCursor < onboardMonitoringList.Count)
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_ONBOARDMONITORING));
                    else
                    {
                        // On CAN the onboard-monitoring loop ends by turning headers off instead
                        // of raising its own completion mode; the monitoring-test and info-type
                        // loops below split the same way.
                        if (canProtocol)
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_HEADERS_OFF));
                        else
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_ONBOARDMONITORINGCOMPLETE));
                    }
                    break;
                case OBDMode.READ_ONBOARDMONITORINGTESTS:
                    // This loop is bounded by obdFilter.Count and not by a list of monitoring
                    // tests.
                    if (monitorTestCursor < obdFilter.Count)
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_ONBOARDMONITORINGTESTS));
                    else
                    {
                        if (canProtocol)
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_HEADERS_OFF));
                        else
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_ONBOARDMONITORINGTESTSCOMPLETE));
                    }
                    break;
                case OBDMode.READ_FREEZEFRAME:
                    // The freeze-frame loop has no CAN split and always ends with
                    // READ_FREEZEFRAMECOMPLETE.
                    if (freezeCursor < freezeFrameList.Count)
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_FREEZEFRAME));
                    else
                    {
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_FREEZEFRAMECOMPLETE));
                    }
                    break;
                case OBDMode.CLEAR_TROUBLECODES:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.OBD_TROUBLECODESCLEARED));
                    break;
                case OBDMode.READ_INFOTYPES:
                    // The info-type loop is bounded by codeIndex against codeList.Count.
                    if (codeIndex < codeList.Count)
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_INFOTYPES));
                    else
                    {
                        if (canProtocol)
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_HEADERS_OFF));
                        else
                            OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_INFOTYPESCOMPLETE));
                    }
                    break;
                case OBDMode.SET_HEADERS_ON:
                    // Turning headers on is followed by setting the CAN receive address only when
                    // headerMode is ConnectionType.Can; other connection types complete at once.
                    if (headerMode == ConnectionType.Can)
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_CANRECEIVEADDRESS));
                    else
                        OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_HEADERS_ONCOMPLETE));
                    break;
                case OBDMode.SET_HEADERS_OFF:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_HEADERS_OFFCOMPLETE));
                    break;
                case OBDMode.READ_TERMINAL:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.READ_TERMINALCOMPLETE));
                    break;
                case OBDMode.SET_BAUDRATETIMEOUT:
                    // The baud-rate change runs as a fixed chain: timeout setting, change attempt,
                    // wait for the identity string, wait for the final reply, then
                    // BAUDCHANGECOMPLETED.
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.ATTEMPT_BAUDCHANGE));
                    break;
                case OBDMode.ATTEMPT_BAUDCHANGE:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.WAIT_FOR_IDENTITY_STRING));
                    break;
                case OBDMode.WAIT_FOR_IDENTITY_STRING:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.WAIT_FOR_BAUDCHANGE_FINAL_OK));
                    break;
                case OBDMode.WAIT_FOR_BAUDCHANGE_FINAL_OK:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.BAUDCHANGECOMPLETED));
                    break;
                case OBDMode.AUTODISCOVERY:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.AUTODISCOVERY_FOUND));
                    break;
                case OBDMode.SET_ELMSPACES_OFF:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_ELMSPACES_OFF_COMPLETED));
                    break;
                case OBDMode.READ_ECUINFORMATION:
                    // ECU information reads also finish by turning headers off.
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_HEADERS_OFF));
                    break;
                case OBDMode.SET_CANRECEIVEADDRESS:
                    // Each receive-address variant, CAN or not and with or without the null form,
                    // maps to its own completion mode.
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_CANRECEIVEADDRESS_COMPLETED));
                    break;
                case OBDMode.SET_CANRECEIVEADDRESS_NULL:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_CANRECEIVEADDRESS_NULL_COMPLETED));
                    break;
                case OBDMode.SET_NON_CANRECEIVEADDRESS:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_NON_CANRECEIVEADDRESS_COMPLETED));
                    break;
                case OBDMode.SET_NON_CANRECEIVEADDRESS_NULL:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.SET_NON_CANRECEIVEADDRESS_NULL_COMPLETED));
                    break;
                case OBDMode.KEEP_ALIVE:
                    OnOBDModeChanged(new ObdModeEventArgs(OBDMode.END_KEEP_ALIVE));
                    break;
            }
        }

        /// <summary>
        /// Handles at most one queued response per call: the loop body always ends in return or
        /// break, so later responses wait for the next call. NextResponseLength guards the loop, so
        /// nothing happens when responseQueue is empty or its head string has length zero. After a
        /// response is handled or logged, AdvanceMode moves the sequence on, except in
        /// SwitchState.On, where the method returns first.
        /// </summary>
        private void ProcessResponses()
        {
            try
            {
                while (NextResponseLength() > 0)
                {
                    // Entries are stored untyped and cast to string; Dequeue removes the same
                    // entry that NextResponseLength has just measured.
                    string s = (string)responseQueue.Dequeue();

                    // An empty response is only logged, but AdvanceMode still runs afterwards.
                    if (!string.IsNullOrEmpty(s))
                    {
                        switch (connectionInfo)
                        {
                            // With connectionInfo On, the raw reply is forwarded to listeners and
                            // the method returns before AdvanceMode, so the mode sequence does not
                            // move.
                            case SwitchState.On:
                                OnOBDResponseReceived(new MessageEventArgs3(s));
                                return;
                            // With connectionInfo Off, the reply is parsed according to
                            // currentMode and the adapter protocol; any other connectionInfo value
                            // skips parsing but still advances the mode.
                            case SwitchState.Off:
                                switch (currentMode)
                                {
                                    // ECU information replies go to BuildResponseIndex whatever
                                    // the protocol.
                                    case OBDMode.READ_ECUINFORMATION:
                                        BuildResponseIndex(s);
                                        break;
                                    default:
                                        // The protocol tests depend on the underlying order of
                                        // ObdProtocol. Automatic comes first, then protocols below
                                        // Can11Bit500, which are parsed as raw text, then
                                        // Can11Bit500 and later, which use hex parsing for the
                                        // listed modes. A value ordered before Automatic matches
                                        // no branch and is not parsed.
                                        if (AdapterVersion == ObdProtocol.Automatic)
                                        {
                                            // The reply is checked by TryMatchPrompt only during
                                            // automatic protocol detection and the first PID block
                                            // read.
                                            if (currentMode == OBDMode.READ_PIDS_0x20)
                                            {
                                                string testString = String.Empty;

                                                // A match is reported as a protocol failure. Two log
                                                // entries are written, using the detail from
                                                // testString or an empty string when it is null or
                                                // empty, and the logger is closed with Close2.
                                                // protocolFailure subscribers then receive the reply
                                                // and READ_PIDS_0x20. The reply is not parsed, yet
                                                // AdvanceMode still runs after the switch.
                                                if (TryMatchPrompt(s, out testString))
                                                {
                                                    string msgTest = !string.IsNullOrEmpty(testString)
                                                        ? testString
                                                        : string.Empty;

                                                    FileLogger.LogEntry(StringTable.GetString(10495) + msgTest,
                                                        DateTime.Now.ToString(StringTable.GetString(14309)));
                                                    FileLogger.LogEntry(FirstNonEmptyLine(s) + StringTable.GetString(10482),
                                                        DateTime.Now.ToString(StringTable.GetString(14309)));
                                                    FileLogger.Close2();

                                                    protocolFailure?.Invoke(this, new StatusEventArgs(s, OBDMode.READ_PIDS_0x20));
                                                }
                                                else
                                                    ProcessRawResponse(s);
                                            }
                                            else
                                                ProcessRawResponse(s);
                                        }
                                        else if (AdapterVersion > ObdProtocol.Automatic && AdapterVersion < ObdProtocol.Can11Bit500)
                                            ProcessRawResponse(s);
                                        else if (AdapterVersion > ObdProtocol.Automatic && AdapterVersion >= ObdProtocol.Can11Bit500)
                                        {
                                            // On protocols from Can11Bit500 onward, replies in
                                            // these modes go to ProcessHexResponse; every other
                                            // mode uses ProcessRawResponse.
                                            switch (currentMode)
                                            {
                                                case OBDMode.READ_SENSORS:
                                                case OBDMode.READ_TROUBLESCODES03:
                                                case OBDMode.READ_TROUBLESCODES07:
                                                case OBDMode.READ_TROUBLESCODES0A:
                                                case OBDMode.READ_TERMINAL:
                                                case OBDMode.READ_DEVICE_IDENTIFIER:
                                                case OBDMode.READ_MANUFACTURER:
                                                case OBDMode.READ_ONBOARDMONITORING:
                                                case OBDMode.READ_INFOTYPES:
                                                    ProcessHexResponse(s);
                                                    break;
                                                default:
                                                    ProcessRawResponse(s);
                                                    break;
                                            }
                                        }
                                        break;
                                }
                                break;
                        }
                    }
                    else
                        FileLogger.Log(StringTable.GetString(10392));

                    // Called once per handled response, so each reply moves the sequence at most
                    // one step; the break then leaves the loop.
                    AdvanceMode();
                    break;
                }
            }
            catch (NullReferenceException nullRef)
            {
                // Both handlers rethrow the caught exception, so callers see the same exception
                // types. A failure after Dequeue leaves that response already removed from the
                // queue.
                throw nullRef;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Peeks without removing anything: returns the length of the oldest queued response, or 0
        /// for an empty queue. A zero-length head string also yields 0, which ProcessResponses
        /// treats like an empty queue.
        /// </summary>
        public int NextResponseLength() => responseQueue.Count > 0 ? ((string)responseQueue.Peek()).Length : 0;
    }
}
