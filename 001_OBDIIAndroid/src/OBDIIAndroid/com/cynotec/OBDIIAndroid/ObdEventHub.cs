using System;

namespace com.cynotec.OBDIIAndroid
{
	public partial class ObdEventHub
	{
		public class FrameComparer : global::System.Collections.IComparer
		{
			private ObdProtocol protocol;

			private bool shortKey;

			public FrameComparer(ObdProtocol protocol, bool shortKey)
			{
				this.protocol = protocol;
				this.shortKey = shortKey;
			}

			int global::System.Collections.IComparer.Compare(object object1, object object2)
			{
				string first = (string)object1;
				string second = (string)object2;
				int result = 0;
				switch (protocol)
				{
				case ObdProtocol.yhh:
				case ObdProtocol.yhf:
					if (shortKey)
					{
						result = string.Compare(first.Substring(0, 10), second.Substring(0, 10));
					}
					else
					{
						result = string.Compare(first.Substring(0, 14), second.Substring(0, 14));
					}
					break;
				case ObdProtocol.yhe:
					if (shortKey)
					{
						result = string.Compare(first.Substring(0, 5), second.Substring(0, 5));
					}
					else
					{
						result = string.Compare(first.Substring(0, 6), second.Substring(0, 6));
					}
					break;
				}
				return result;
			}
		}

		protected virtual void OnCatalystTemperatureSensorReceived(TemperatureSensor2 e)
		{
			CatalystTemperatureSensorHandler handler = zfr;
			if (handler != null)
			{
				zfr(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.TemperatureLabel, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnControlModuleVoltageSensorReceived(VoltageSensor e)
		{
			ControlModuleVoltageSensorHandler handler = zfs;
			if (handler != null)
			{
				zfs(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.VoltageDisplay, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnAbsoluteLoadValueSensorReceived(PercentSensor2 e)
		{
			AbsoluteLoadValueSensorHandler handler = zft;
			if (handler != null)
			{
				zft(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.PercentDisplay, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnCommandedEquivalenceRatioSensorReceived(PressureSensor2 e)
		{
			CommandedEquivalenceRatioSensorHandler handler = zfu;
			if (handler != null)
			{
				zfu(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.PressureDisplay, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnRelativeThrottlePositionSensorReceived(ThrottleSensor e)
		{
			DataReceivedHandler6 handler = zfv;
			if (handler != null)
			{
				zfv(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.ThrottleDisplay, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnAmbientAirTemperatureSensorReceived(TemperatureReading2 e)
		{
			AmbientAirTemperatureSensorHandler handler = zfw;
			if (handler != null)
			{
				zfw(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.TemperatureText, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnAbsoluteThrottlePositionBSensorReceived(PercentSensorReading e)
		{
			AbsoluteThrottlePositionBSensorHandler handler = zfx;
			if (handler != null)
			{
				zfx(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.PercentText, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnAbsoluteThrottlePositionCSensorReceived(ScaledPercentReading e)
		{
			AbsoluteThrottlePositionCSensorHandler handler = zfy;
			if (handler != null)
			{
				zfy(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.ScaledPercentText, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnAcceleratorPedalPositionDSensorReceived(ByteRatioReading e)
		{
			AcceleratorPedalPositionDSensorHandler handler = zfz;
			if (handler != null)
			{
				zfz(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.ByteRatioText, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnAcceleratorPedalPositionESensorReceived(LevelPercentReading e)
		{
			AcceleratorPedalPositionESensorHandler handler = zga;
			if (handler != null)
			{
				zga(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.LevelPercentText, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnAcceleratorPedalPositionFSensorReceived(PercentageGauge e)
		{
			AcceleratorPedalPositionFSensorHandler handler = zgb;
			if (handler != null)
			{
				zgb(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.GaugePercentText, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnCommandedThrottleActuatorSensorReceived(PercentReading3 e)
		{
			CommandSentHandler handler = zgc;
			if (handler != null)
			{
				zgc(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.ValueText, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnMinutesRunOnMILSensorReceived(DurationReading2 e)
		{
			DeviceFoundHandler handler = zgd;
			if (handler != null)
			{
				zgd(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.LongTimeText, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnTimeSinceDTCsClearedSensorReceived(ClockReading e)
		{
			ShutdownRequestedHandler handler = zge;
			if (handler != null)
			{
				zge(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.LongClockText, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnPid0x4FSensorReceived(ScaledReading e)
		{
			zgf?.Invoke(this, e);
		}

		protected virtual void OnPid0x50SensorReceived(WordReading e)
		{
			zgg?.Invoke(this, e);
		}

		protected virtual void OnTypeOfFuelSensorReceived(StatusReading e)
		{
			DisconnectedHandler2 handler = zgh;
			if (handler != null)
			{
				zgh(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.Description, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnAlcoholFuelPercentageSensorReceived(LevelReading e)
		{
			AlcoholFuelPercentageSensorHandler handler = zgi;
			if (handler != null)
			{
				zgi(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.ValueText, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnAbsoluteEvapSystemVaporPressureSensorReceived(PressureReading3 e)
		{
			AbsoluteEvapSystemVaporPressureSensorHandler handler = zgj;
			if (handler != null)
			{
				zgj(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.ShortDisplayText, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnEvapSystemVaporPressureWideRangeSensorReceived(SignedReading e)
		{
			EvapSystemVaporPressureWideRangeSensorHandler handler = zgk;
			if (handler != null)
			{
				zgk(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.ShortDisplayText, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnShortTermSecondaryFuelTrimBank1SensorReceived(OffsetReading e)
		{
			ResponseReceivedHandler handler = zgl;
			if (handler != null)
			{
				zgl(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.ValueText, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnLongTermSecondaryFuelTrimBank1SensorReceived(FuelTrimShortB1 e)
		{
			LongTermSecondaryFuelTrimBank1SensorHandler handler = zgm;
			if (handler != null)
			{
				zgm(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.TrimLabel, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnShortTermSecondaryFuelTrimBank2SensorReceived(FuelTrimLongB1 e)
		{
			ShortTermSecondaryFuelTrimBank2SensorHandler handler = zgn;
			if (handler != null)
			{
				zgn(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.LongTrimLabel, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnLongTermSecondaryFuelTrimBank2SensorReceived(FuelTrimShortB2 e)
		{
			CompletedHandler handler = zgo;
			if (handler != null)
			{
				zgo(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.ShortBank2Label, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnAbsoluteFuelRailPressureSensorReceived(FuelPressureSensor e)
		{
			AbsoluteFuelRailPressureSensorHandler handler = zgp;
			if (handler != null)
			{
				zgp(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.PressureLabel, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnRelativeAcceleratorPositionSensorReceived(ThrottlePositionSensor e)
		{
			DataReceivedHandler7 handler = zgq;
			if (handler != null)
			{
				zgq(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.ThrottleLabel, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnHybridEVBatteryPackRemainingChargeSensorReceived(EngineLoadSensor e)
		{
			ErrorOccurredHandler handler = zgr;
			if (handler != null)
			{
				zgr(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.EngineLoadLabel, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnEngineOilTemperatureSensorReceived(AirTemperatureSensor e)
		{
			EngineOilTemperatureSensorHandler handler = zgs;
			if (handler != null)
			{
				zgs(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.TemperatureCaption, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnFuelInjectionTimingSensorReceived(FuelRailPressureSensor e)
		{
			FuelInjectionTimingSensorHandler handler = zgt;
			if (handler != null)
			{
				zgt(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.RailPressureLabel, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnEngineFuelRateSensorReceived(FuelConsumption e)
		{
			EngineFuelRateSensorHandler handler = zix;
			if (handler != null)
			{
				zix(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.LocalizedVolumeText, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnEmissionRequirementsSensorReceived(StatusReading2 e)
		{
			EmissionRequirementsSensorHandler handler = zgu;
			if (handler != null)
			{
				zgu(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.StatusText, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnDriverRequestedEngineTorqueSensorReceived(TemperatureReading3 e)
		{
			DriverRequestedEngineTorqueSensorHandler handler = zgv;
			if (handler != null)
			{
				zgv(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.TemperatureText, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnActualEngineTorqueSensorReceived(IntakeTemperatureReading e)
		{
			ActualEngineTorqueSensorHandler handler = zgw;
			if (handler != null)
			{
				zgw(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.IntakeTemperatureText, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnEngineReferenceTorqueSensorReceived(PressureReading4 e)
		{
			DeviceDetectedHandler handler = zgx;
			if (handler != null)
			{
				zgx(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.wvq, e.wvr, e.PressureDisplayText, e.wvs, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnEngineTorqueDataSensorReceived(SensorValueSet e)
		{
			zgy?.Invoke(this, e);
		}

		protected virtual void OnAuxiliaryInputsOutputsSensorReceived(FlagsStatusResponse e)
		{
			zgz?.Invoke(this, e);
		}

		protected virtual void OnMassAirFlowSensorReceived(DualUnitReadingResponse e)
		{
			zha?.Invoke(this, e);
		}

		protected virtual void OnEngineCoolantTemperatureSensorReceived(DualTemperatureResponse e)
		{
			zhb?.Invoke(this, e);
		}

		protected virtual void OnIntakeAirTemperatureSensorReceived(MultiTemperatureResponse e)
		{
			zhc?.Invoke(this, e);
		}

		protected virtual void OnCommandedEGRandEGRErrorSensorReceived(PercentageFlagsResponse e)
		{
			zhd?.Invoke(this, e);
		}

		protected virtual void OnExhaustGasRecirculationTemperatureSensorReceived(TemperatureReading4 e)
		{
			zhe?.Invoke(this, e);
		}

		protected virtual void OnCommandedThrottleActuatorControlAndRelativeThrottlePositionSensorReceived(PercentReading4 e)
		{
			zhf?.Invoke(this, e);
		}

		protected virtual void OnFuelPressureControlSensorReceived(ObdDataFrameA e)
		{
			zhg?.Invoke(this, e);
		}

		protected virtual void OnBoostPressureControlSensorReceived(ObdDataFrameB e)
		{
			zhh?.Invoke(this, e);
		}

		protected virtual void OnVariableGeometryTurboControlSensorReceived(PercentPidReading e)
		{
			zhi?.Invoke(this, e);
		}

		protected virtual void OnChargeAirCoolerTemperatureSensorReceived(TemperaturePidReading e)
		{
			zhj?.Invoke(this, e);
		}

		protected virtual void OnExhaustGasTemperatureBank1SensorReceived(ScaledWidePidReading e)
		{
			zhk?.Invoke(this, e);
		}

		protected virtual void OnExhaustGasTemperatureBank2SensorReceived(ScaledWidePidReadingAlt e)
		{
			zhl?.Invoke(this, e);
		}

		protected virtual void OnDieselParticulateFilterBank1SensorReceived(PressureFrame e)
		{
			zhm?.Invoke(this, e);
		}

		protected virtual void OnDieselParticulateFilterBank2SensorReceived(RailPressureFrame e)
		{
			zhn?.Invoke(this, e);
		}

		protected virtual void OnNOxSensorDataSensorReceived(QuadValueFrame e)
		{
			zho?.Invoke(this, e);
		}

		protected virtual void OnNOxControlSystemSensorReceived(EngineRuntimeFrame e)
		{
			zhp?.Invoke(this, e);
		}

		protected virtual void OnIntakeManifoldAbsolutePressureSensorReceived(SensorReadingFrame e)
		{
			zhq?.Invoke(this, e);
		}

		protected virtual void OnSCRInducementSystemSensorReceived(StatusMessage e)
		{
			zhr?.Invoke(this, e);
		}

		protected virtual void OnDieselAftertreatmentStatusSensorReceived(EngineDataMessage e)
		{
			zhs?.Invoke(this, e);
		}

		protected virtual void OnRichToLeanThresholdVoltageSensorReceived(VoltageReading e)
		{
			zhv?.Invoke(this, e);
		}

		protected virtual void OnLeanToRichThresholdVoltageSensorReceived(PressureReading5 e)
		{
			zhw?.Invoke(this, e);
		}

		protected virtual void OnLowVoltageSwitchTimeSensorReceived(TemperatureReading5 e)
		{
			zhx?.Invoke(this, e);
		}

		protected virtual void OnHighVoltageSwitchTimeSensorReceived(RatioReading e)
		{
			zhy?.Invoke(this, e);
		}

		protected virtual void OnRichToLeanSwitchTimeSensorReceived(PackedReading004 e)
		{
			zhz?.Invoke(this, e);
		}

		protected virtual void OnLeanToRichSwitchTimeSensorReceived(PackedReadingSecond004 e)
		{
			zia?.Invoke(this, e);
		}

		protected virtual void OnMinimumSensorVoltageSensorReceived(PackedReading005 e)
		{
			zib?.Invoke(this, e);
		}

		protected virtual void OnMaximumSensorVoltageSensorReceived(PackedReadingSecond005 e)
		{
			zic?.Invoke(this, e);
		}

		protected virtual void OnTimeBetweenSensorTransitionsSensorReceived(PackedReading04 e)
		{
			zid?.Invoke(this, e);
		}

		protected virtual void OnSensorPeriodSensorReceived(PackedReadingSecond04 e)
		{
			zie?.Invoke(this, e);
		}

		protected virtual void OnTidSensorReceived(ReadingEventArgs e)
		{
			zif?.Invoke(this, e);
		}

		protected virtual void OnO2TidSensorReceived(PidDataEventArgs e)
		{
			zig?.Invoke(this, e);
		}

		protected virtual void OnTidMonitoringTestsSensorReceived(SensorDataEventArgs e)
		{
			ziu?.Invoke(this, e);
		}

		protected virtual void OnDtcSensorReceived(MessageEventArgs e)
		{
			zhu?.Invoke(this, e);
		}

		protected virtual void OnDtcMilSensorReceived(ProtocolEventArgs e)
		{
			zht?.Invoke(this, e);
		}

		protected virtual void OnClearTroubleCodesReceived(ConnectionStateEventArgs e)
		{
			zih?.Invoke(this, e);
		}

		protected virtual void OnFuelConsumptionReceived(FuelEconomyEventArgs e)
		{
			ziv?.Invoke(this, e);
		}

		protected virtual void OnFuelConsumptionMAPReceived(FuelFlowArgs e)
		{
			ziw?.Invoke(this, e);
		}

		protected virtual void OnFuelConsumption5eEngineRateReceived(FuelEconomyArgs e)
		{
			ziy?.Invoke(this, e);
		}

		protected virtual void OnMessageCountVinSensorReceived(ValueSensor e)
		{
			zii?.Invoke(this, e);
		}

		protected virtual void OnVehicleIdentificationNumberSensorReceived(PackedSensor e)
		{
			zij?.Invoke(this, e);
		}

		protected virtual void OnMessageCountCalIDSensorReceived(IndexedSensor e)
		{
			zik?.Invoke(this, e);
		}

		protected virtual void OnCalibrationIdentificationsSensorReceived(HexDataResponse e)
		{
			zil?.Invoke(this, e);
		}

		protected virtual void OnMessageCountCVNSensorReceived(BlockCountResponse e)
		{
			zim?.Invoke(this, e);
		}

		protected virtual void OnCalibrationVerificationNumberSensorReceived(DecimalDataResponse e)
		{
			zin?.Invoke(this, e);
		}

		protected virtual void OnMessageCountIPTSensorReceived(StatusResponse e)
		{
			zio?.Invoke(this, e);
		}

		protected virtual void OnInUsePerformanceTrackingSensorReceived(DeviceInfoResponse e)
		{
			zip?.Invoke(this, e);
		}

		protected virtual void OnVehicleIdentificationCanNumberSensorReceived(SensorTextEventArgs e)
		{
			ziq?.Invoke(this, e);
		}

		protected virtual void OnCalibrationIdentificationsCanSensorReceived(SensorRecordEventArgs e)
		{
			zir?.Invoke(this, e);
		}

		protected virtual void OnCalibrationVerificationNumberCanSensorReceived(SensorBatchEventArgs e)
		{
			zis?.Invoke(this, e);
		}

		protected virtual void OnOBDMIDSensorReceived(FrameParsedEventArgs e)
		{
			zit?.Invoke(this, e);
		}
	}
}
