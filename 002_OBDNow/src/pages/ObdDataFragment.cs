using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Preference;
using Android.Views;
using Android.Widget;
using com.cynotec.OBDIIAndroid;
using Microsoft.AppCenter.Analytics;
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;

namespace com.cynotec.OBDNow
{
	internal partial class ObdDataFragment : Fragment
	{
		#region Worker Thread
		internal void RegisterHandlers()
		{
			App.Current.OBDService.OBDInterpreter.qbn += OnDeviceError;
			App.Current.OBDService.OBDInterpreter.qbo += OnStatusChanged;
			App.Current.OBDService.OBDInterpreter.qbp += OnAlarmRaised;
			App.Current.OBDService.OBDInterpreter.qbq += OnWarningRaised;
			App.Current.OBDService.OBDInterpreter.qbr += OnFaultRaised;
			App.Current.OBDService.OBDInterpreter.qbs += OnValueChanged;
			App.Current.OBDService.OBDInterpreter.qbt += OnThresholdReached;
			App.Current.OBDService.OBDInterpreter.qbu += OnLimitExceeded;
			App.Current.OBDService.OBDInterpreter.qbv += OnConnectionStateChanged;
			App.Current.OBDService.OBDInterpreter.qbw += OnDataReceived;
			App.Current.OBDService.OBDInterpreter.qbx += OnDeviceStatusChanged;
			App.Current.OBDService.OBDInterpreter.qby += OnProtocolChanged;
			App.Current.OBDService.OBDInterpreter.qbz += OnVoltageChanged;
			App.Current.OBDService.OBDInterpreter.qca += OnTemperatureChanged;
			App.Current.OBDService.OBDInterpreter.qcb += OnPressureChanged;
			App.Current.OBDService.OBDInterpreter.qcc += OnSpeedChanged;
			App.Current.OBDService.OBDInterpreter.qce += OnRpmChanged;
			App.Current.OBDService.OBDInterpreter.qcg += OnFuelLevelChanged;
			App.Current.OBDService.OBDInterpreter.qci += OnOdometerChanged;
			App.Current.OBDService.OBDInterpreter.qcj += OnThrottleChanged;
			App.Current.OBDService.OBDInterpreter.qck += OnErrorOccurred;
			App.Current.OBDService.OBDInterpreter.qcl += OnTimeoutOccurred;
			App.Current.OBDService.OBDInterpreter.qcm += OnSessionStarted;
			App.Current.OBDService.OBDInterpreter.qcn += OnSessionEnded;
			App.Current.OBDService.OBDInterpreter.qco += OnLoadChanged;
			App.Current.OBDService.OBDInterpreter.qcp += OnBatteryChanged;
			App.Current.OBDService.OBDInterpreter.qcq += OnIntakeChanged;
			App.Current.OBDService.OBDInterpreter.qcr += OnCoolantChanged;
			App.Current.OBDService.OBDInterpreter.qcs += OnAirFlowChanged;
			App.Current.OBDService.OBDInterpreter.qct += OnOxygenChanged;
			App.Current.OBDService.OBDInterpreter.qcu += OnTimingChanged;
			App.Current.OBDService.OBDInterpreter.qcv += OnLambdaChanged;
			App.Current.OBDService.OBDInterpreter.qcw += OnTripChanged;
			App.Current.OBDService.OBDInterpreter.qcx += OnFaultCodeChanged;
			App.Current.OBDService.OBDInterpreter.qcy += OnEmissionChanged;
			App.Current.OBDService.OBDInterpreter.qcz += OnVoltageChanged;
			App.Current.OBDService.OBDInterpreter.qda += OnEngineLoadChanged;
			App.Current.OBDService.OBDInterpreter.qdb += OnCoolantTempChanged;
			App.Current.OBDService.OBDInterpreter.qdc += OnIntakeTempChanged;
			App.Current.OBDService.OBDInterpreter.qdd += OnThrottleChanged;
			App.Current.OBDService.OBDInterpreter.qde += OnFuelLevelChanged;
			App.Current.OBDService.OBDInterpreter.qdf += OnOxygenSensorChanged;
			App.Current.OBDService.OBDInterpreter.qdg += OnMafChanged;
			App.Current.OBDService.OBDInterpreter.qdh += OnRpmChanged;
			App.Current.OBDService.OBDInterpreter.qdi += OnTimingAdvanceChanged;
			App.Current.OBDService.OBDInterpreter.qdj += OnVehicleSpeedChanged;
			App.Current.OBDService.OBDInterpreter.qdk += OnSensorDataLogged;
			App.Current.OBDService.OBDInterpreter.qdm += OnDtcCodeReceived;
			App.Current.OBDService.OBDInterpreter.qdn += OnFreezeFrameReceived;
			App.Current.OBDService.OBDInterpreter.qdo += OnAmbientTempReceived;
			App.Current.OBDService.OBDInterpreter.qdp += OnBarometricPressureReceived;
			App.Current.OBDService.OBDInterpreter.qdq += OnEvapPressureReceived;
			App.Current.OBDService.OBDInterpreter.qds += OnIgnitionStatusReceived;
			App.Current.OBDService.OBDInterpreter.qdr += OnFuelPressureReceived;
			App.Current.OBDService.OBDInterpreter.qdt += OnMilStatusReceived;
			App.Current.OBDService.OBDInterpreter.qdu += OnRunTimeReceived;
			App.Current.OBDService.OBDInterpreter.qdv += OnDistanceReceived;
			App.Current.OBDService.OBDInterpreter.qdw += OnStatusReceived;
			App.Current.OBDService.OBDInterpreter.qdx += OnTroubleCodeReceived;
			App.Current.OBDService.OBDInterpreter.qgc += OnReadinessReceived;
			App.Current.OBDService.OBDInterpreter.qdy += OnPendingCodeReceived;
			App.Current.OBDService.OBDInterpreter.qdz += OnO2TestReceived;
			App.Current.OBDService.OBDInterpreter.qea += OnPermanentCodeReceived;
			App.Current.OBDService.OBDInterpreter.qeb += OnModeChanged;
			App.Current.OBDService.OBDInterpreter.qec += OnFaultRaised;
			App.Current.OBDService.OBDInterpreter.qed += OnIdle;
			App.Current.OBDService.OBDInterpreter.qee += OnStatusChanged;
			App.Current.OBDService.OBDInterpreter.qef += OnTimeoutRaised;
			App.Current.OBDService.OBDInterpreter.qeg += OnLimitReached;
			App.Current.OBDService.OBDInterpreter.qeh += OnAlertRaised;
			App.Current.OBDService.OBDInterpreter.qei += OnSummaryUpdated;
			App.Current.OBDService.OBDInterpreter.qej += OnRangeChanged;
			App.Current.OBDService.OBDInterpreter.qek += OnDiagnosticRaised;
			App.Current.OBDService.OBDInterpreter.qel += ReportCodeReading;
			App.Current.OBDService.OBDInterpreter.qem += ReportRangeReading;
			App.Current.OBDService.OBDInterpreter.qen += ReportThresholdReading;
			App.Current.OBDService.OBDInterpreter.qeo += ReportTimedReading;
			App.Current.OBDService.OBDInterpreter.qep += ReportFormattedReading;
			App.Current.OBDService.OBDInterpreter.qeq += ReportCalibratedReading;
			App.Current.OBDService.OBDInterpreter.qer += ReportScaledReading;
			App.Current.OBDService.OBDInterpreter.qes += ReportOffsetReading;
			App.Current.OBDService.OBDInterpreter.qet += OnFuelReading;
			App.Current.OBDService.OBDInterpreter.qeu += OnEngineLoadReading;
			App.Current.OBDService.OBDInterpreter.qev += OnVoltageReading;
			App.Current.OBDService.OBDInterpreter.qew += OnDiagnosticReading;
			App.Current.OBDService.OBDInterpreter.qex += OnSpeedReading;
			App.Current.OBDService.OBDInterpreter.qgb += OnAdapterVersionReport;
			App.Current.OBDService.OBDInterpreter.qga += OnProtocolReport;
			App.Current.OBDService.OBDInterpreter.qgd += OnStatusReport;
		}
		internal void InitializeWorker()
		{
			StopRequested = false;
			BackgroundWorker = new BackgroundWorker();
			BackgroundWorker.WorkerReportsProgress = true;
			BackgroundWorker.WorkerSupportsCancellation = true;
			BackgroundWorker.ProgressChanged += OnProgressChanged;
			BackgroundWorker.DoWork += ReadLogFile;
			BackgroundWorker.RunWorkerCompleted += OnWorkCompleted;
			ResumeSignal = new ManualResetEvent(true);
			BackgroundWorker.RunWorkerAsync();
		}
		#endregion

		#region Utilities
		internal int ParseLogFile(string fileName)
		{
			Adapter = new EcuCollection();
			Catalog = new ObdMessageTable();
			var fileIn= new FileInfo(fileName);
			LogReader = new ByteCountingReader(fileIn.FullName);
			{
				string line;
				while((line = LogReader.ReadLine()) != null && !line.Contains(ResourceStrings.Lookup(11935)))
				{ }
				if (line == null)
					return 0;

				while((line = LogReader.ReadLine()) != null)
				{
					if (line.Contains(ResourceStrings.Lookup(11920)))
						break;

					line = SkipPrefix(line);
					line = TruncateAtTab(line);

					if (string.IsNullOrEmpty(line) || !line.Contains(ResourceStrings.Lookup(12019)))
						continue;

					if (line.Substring(0, 2) == ResourceStrings.Lookup(12022))
						continue;

					var ecu = line;
					SendHexCommand(ecu);
				}

				var FrameSizeValue = 10;
				do
				{
					line = LogReader.ReadLine();
				} while ((line != null) && (!line.Contains(ResourceStrings.Lookup(12016))));
				if (line == null)
					return 0;

				if (line.Contains(ResourceStrings.Lookup(12016)))
				{
					line = LogReader.ReadLine();

					line = SkipPrefix(line);
					line = TruncateAtTab(line);

					FrameSizeValue = Convert.ToInt32(line.Substring(1));
				}

				while ((line = LogReader.ReadLine()) != null && !line.Contains(ResourceStrings.Lookup(11823)))
				{ }
				if (line == null)
					return 0;

				LastPosition = LogReader.ByteOffset;
				FileLength = LogReader.BaseStream.Length;
				ByteCount = (int)FileLength;
				Logger.Enabled = false;
				FileExporter.IsEnabled = false;

				App.Current.OBDService.OBDInterpreter.gwq = (ConnectionState2)FrameSizeValue;
				App.Current.OBDService.OBDInterpreter.gvj = true;

				if (Adapter.Count > 0)
				{
					Adapter.tro();
					App.Current.OBDService.OBDInterpreter.gvp = Adapter;
				}
			}

			LogReader.Close();
			return Adapter.Count;
		}
		internal string SkipPrefix(string line)
		{
			var x = line.IndexOf(ResourceStrings.Lookup(12417));

			if (x == 0)
				x = line.IndexOf(ResourceStrings.Lookup(12417), x + 1);

			if (x != -1)
				return line.Substring(x + 1);
			else
				return string.Empty;
		}
		internal string TruncateAtTab(string line)
		{
			var len = line.IndexOf('\t');

			if (len != -1)
				return line.Substring(0, len).TrimEnd();
			else
				return string.Empty;
		}
		internal void ReportEcus(EcuCollection ecus)
		{
			byte u;
			ItemDetails temecu = null;

			Adapter = ecus;
			ReportSink.ClearItems();

			for(var q=0; q < Adapter.Count; q++)
			{
				if (Adapter[q].gmq != string.Empty)
				{
					u = Adapter[q].gmp;
					temecu = new ItemDetails(ResourceStrings.Lookup(12481) + u.ToString(ResourceStrings.Lookup(12510)), Adapter[q].gmq, string.Empty, string.Empty);
					ReportSink.AddItem(temecu);
				}
			}
		}
		#endregion
	}
}
