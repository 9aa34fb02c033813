/*
 * Raises the hub's per-sensor events and provides a comparer that orders frame strings by a prefix
 * whose length depends on the protocol. Each protected virtual On...Received method takes one
 * decoded argument object and invokes one backing delegate field, passing the hub as sender. The
 * raisers from catalyst temperature through engine reference torque also write a trace line after
 * the handlers return, except the PID 4F and 50 raisers. All the other raisers only invoke their
 * field. Two events route subscription through Subscribe and Unsubscribe on their backing fields,
 * and the matching raisers read those same fields. FrameComparer does not touch the events and
 * holds only its two constructor values.
 */
using System;

namespace com.cynotec.OBDIIAndroid
{
	public partial class ObdEventHub
	{
		/// <summary>
		/// Orders frame strings by comparing only a leading prefix whose length depends on the
		/// protocol and on shortKey, so frames that share that prefix compare as equal. Because it
		/// implements the non-generic IComparer, it can be passed to non-generic sorting and
		/// searching APIs.
		/// </summary>
		public class FrameComparer : global::System.Collections.IComparer
		{
			/// <summary>
			/// Chooses which pair of prefix lengths applies; it is fixed at construction.
			/// </summary>
			private ObdProtocol protocol;

			/// <summary>
			/// When true, the shorter prefix is compared (10 or 5 characters); otherwise the longer
			/// one is compared (14 or 6).
			/// </summary>
			private bool shortKey;

			public FrameComparer(ObdProtocol protocol, bool shortKey)
			{
				this.protocol = protocol;
				this.shortKey = shortKey;
			}

			/// <summary>
			/// This is an explicit interface member, so it can only be called through an IComparer
			/// reference, not through a FrameComparer variable.
			/// </summary>
			int global::System.Collections.IComparer.Compare(object object1, object object2)
			{
				// Both arguments must be strings. Any other type throws InvalidCastException, and
				// a null passes the cast but then throws when Substring is called below.
				string first = (string)object1;
				string second = (string)object2;
				int result = 0;
				// For protocols other than the three listed, result stays 0, so every pair
				// compares equal and no ordering is imposed.
				switch (protocol)
				{
				// Both 29-bit CAN rates use the same prefix lengths. Each string must be at least
				// 10 or 14 characters long, or Substring throws ArgumentOutOfRangeException.
				case ObdProtocol.Can29Bit250:
				case ObdProtocol.Can29Bit500:
					if (shortKey)
					{
						// string.Compare with two strings uses the current culture, not an ordinal
						// comparison.
						result = string.Compare(first.Substring(0, 10), second.Substring(0, 10));
					}
					else
					{
						result = string.Compare(first.Substring(0, 14), second.Substring(0, 14));
					}
					break;
				// The 11-bit CAN rate needs strings of at least 5 or 6 characters, for the same
				// Substring reason.
				case ObdProtocol.Can11Bit500:
					if (shortKey)
					{
						result = string.Compare(first.Substring(0, 5), second.Substring(0, 5));
					}
					else
					{
						// Example: "ABCDE1" and "ABCDE2" compare equal with shortKey, because both
						// prefixes are "ABCDE". Here the sixth character is included, so the
						// second sorts after the first.
						result = string.Compare(first.Substring(0, 6), second.Substring(0, 6));
					}
					break;
				}
				// Returns the string.Compare result unchanged: negative, zero or positive.
				return result;
			}
		}

		// PID 5E: the engine fuel rate
		public event EngineFuelRateSensorHandler EngineFuelRateSensorReceived
		{
			// Passes the backing field by reference to Subscribe, so the helper can store the
			// updated delegate in engineFuelRateSensor, the field that
			// OnEngineFuelRateSensorReceived reads.
			add { Subscribe(ref engineFuelRateSensor, value); }
			remove { Unsubscribe(ref engineFuelRateSensor, value); }
		}

		// fuel economy from the engine fuel rate (PID 5E) and the vehicle speed
		public event StatusChangedHandler FuelConsumption5eEngineRateReceived
		{
			// Backed by fuelConsumption5eEngineRate, which OnFuelConsumption5eEngineRateReceived
			// invokes with FuelEconomyArgs, so StatusChangedHandler's parameter must accept that
			// type.
			add { Subscribe(ref fuelConsumption5eEngineRate, value); }
			remove { Unsubscribe(ref fuelConsumption5eEngineRate, value); }
		}

		/// <summary>
		/// All logging raisers follow this pattern: copy the field to a local, invoke subscribers
		/// if any are attached, then write one trace line. An override that does not call base
		/// skips both the event and the log.
		/// </summary>
		protected virtual void OnCatalystTemperatureSensorReceived(TemperatureSensor2 e)
		{
			CatalystTemperatureSensorHandler handler = catalystTemperatureSensor;
			// The trace line below is written whether or not anyone is subscribed. It is not
			// written if a handler throws, because the exception propagates first.
			if (handler != null)
			{
				catalystTemperatureSensor(this, e);
			}
			// The format string comes from string table entry 9965 and receives five values: the
			// sensor prefixed with entry 9977, the name, this type's display text, the unit, and
			// the current local time formatted with entry 9975. The time is taken after handlers
			// return. A null e throws here, after the handlers have already run.
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.TemperatureLabel, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnControlModuleVoltageSensorReceived(VoltageSensor e)
		{
			ControlModuleVoltageSensorHandler handler = controlModuleVoltageSensor;
			if (handler != null)
			{
				controlModuleVoltageSensor(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.VoltageDisplay, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnAbsoluteLoadValueSensorReceived(PercentSensor2 e)
		{
			AbsoluteLoadValueSensorHandler handler = absoluteLoadValueSensor;
			if (handler != null)
			{
				absoluteLoadValueSensor(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.PercentDisplay, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnCommandedEquivalenceRatioSensorReceived(PressureSensor2 e)
		{
			CommandedEquivalenceRatioSensorHandler handler = commandedEquivalenceRatioSensor;
			if (handler != null)
			{
				commandedEquivalenceRatioSensor(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.PressureDisplay, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		/// <summary>
		/// Delivers the ThrottleSensor to the dataReceived2 field, so whatever is attached to that
		/// DataReceivedHandler6 field receives this reading.
		/// </summary>
		protected virtual void OnRelativeThrottlePositionSensorReceived(ThrottleSensor e)
		{
			DataReceivedHandler6 handler = dataReceived2;
			if (handler != null)
			{
				dataReceived2(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.ThrottleDisplay, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnAmbientAirTemperatureSensorReceived(TemperatureReading2 e)
		{
			AmbientAirTemperatureSensorHandler handler = ambientAirTemperatureSensor;
			if (handler != null)
			{
				ambientAirTemperatureSensor(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.TemperatureText, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnAbsoluteThrottlePositionBSensorReceived(PercentSensorReading e)
		{
			AbsoluteThrottlePositionBSensorHandler handler = absoluteThrottlePositionBSensor;
			if (handler != null)
			{
				absoluteThrottlePositionBSensor(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.PercentText, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnAbsoluteThrottlePositionCSensorReceived(ScaledPercentReading e)
		{
			AbsoluteThrottlePositionCSensorHandler handler = absoluteThrottlePositionCSensor;
			if (handler != null)
			{
				absoluteThrottlePositionCSensor(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.ScaledPercentText, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnAcceleratorPedalPositionDSensorReceived(ByteRatioReading e)
		{
			AcceleratorPedalPositionDSensorHandler handler = acceleratorPedalPositionDSensor;
			if (handler != null)
			{
				acceleratorPedalPositionDSensor(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.ByteRatioText, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnAcceleratorPedalPositionESensorReceived(LevelPercentReading e)
		{
			AcceleratorPedalPositionESensorHandler handler = acceleratorPedalPositionESensor;
			if (handler != null)
			{
				acceleratorPedalPositionESensor(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.LevelPercentText, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnAcceleratorPedalPositionFSensorReceived(PercentageGauge e)
		{
			AcceleratorPedalPositionFSensorHandler handler = acceleratorPedalPositionFSensor;
			if (handler != null)
			{
				acceleratorPedalPositionFSensor(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.GaugePercentText, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		/// <summary>
		/// Raises commandSent with a PercentReading3 and logs its ValueText.
		/// </summary>
		protected virtual void OnCommandedThrottleActuatorSensorReceived(PercentReading3 e)
		{
			CommandSentHandler handler = commandSent;
			if (handler != null)
			{
				commandSent(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.ValueText, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		/// <summary>
		/// Raises deviceFound with a DurationReading2; the trace line uses LongTimeText.
		/// </summary>
		protected virtual void OnMinutesRunOnMILSensorReceived(DurationReading2 e)
		{
			DeviceFoundHandler handler = deviceFound;
			if (handler != null)
			{
				deviceFound(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.LongTimeText, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		/// <summary>
		/// Raises shutdownRequested with a ClockReading; the trace line uses LongClockText.
		/// </summary>
		protected virtual void OnTimeSinceDTCsClearedSensorReceived(ClockReading e)
		{
			ShutdownRequestedHandler handler = shutdownRequested;
			if (handler != null)
			{
				shutdownRequested(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.LongClockText, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		/// <summary>
		/// Unlike the raisers around it, this one writes no trace line. The ?. operator reads
		/// frameReceived once and skips the call when it is null.
		/// </summary>
		protected virtual void OnPid0x4FSensorReceived(ScaledReading e)
		{
			frameReceived?.Invoke(this, e);
		}

		/// <summary>
		/// Also writes no trace line; raises connected2 with a WordReading.
		/// </summary>
		protected virtual void OnPid0x50SensorReceived(WordReading e)
		{
			connected2?.Invoke(this, e);
		}

		/// <summary>
		/// Raises disconnected with the fuel-type StatusReading and logs its Description.
		/// </summary>
		protected virtual void OnTypeOfFuelSensorReceived(StatusReading e)
		{
			DisconnectedHandler2 handler = disconnected;
			if (handler != null)
			{
				disconnected(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.Description, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnAlcoholFuelPercentageSensorReceived(LevelReading e)
		{
			AlcoholFuelPercentageSensorHandler handler = alcoholFuelPercentageSensor;
			if (handler != null)
			{
				alcoholFuelPercentageSensor(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.ValueText, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnAbsoluteEvapSystemVaporPressureSensorReceived(PressureReading3 e)
		{
			AbsoluteEvapSystemVaporPressureSensorHandler handler = absoluteEvapSystemVaporPressureSensor;
			if (handler != null)
			{
				absoluteEvapSystemVaporPressureSensor(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.ShortDisplayText, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnEvapSystemVaporPressureWideRangeSensorReceived(SignedReading e)
		{
			EvapSystemVaporPressureWideRangeSensorHandler handler = evapSystemVaporPressureWideRangeSensor;
			if (handler != null)
			{
				evapSystemVaporPressureWideRangeSensor(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.ShortDisplayText, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		/// <summary>
		/// Raises responseReceived with an OffsetReading.
		/// </summary>
		protected virtual void OnShortTermSecondaryFuelTrimBank1SensorReceived(OffsetReading e)
		{
			ResponseReceivedHandler handler = responseReceived;
			if (handler != null)
			{
				responseReceived(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.ValueText, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnLongTermSecondaryFuelTrimBank1SensorReceived(FuelTrimShortB1 e)
		{
			LongTermSecondaryFuelTrimBank1SensorHandler handler = longTermSecondaryFuelTrimBank1Sensor;
			if (handler != null)
			{
				longTermSecondaryFuelTrimBank1Sensor(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.TrimLabel, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnShortTermSecondaryFuelTrimBank2SensorReceived(FuelTrimLongB1 e)
		{
			ShortTermSecondaryFuelTrimBank2SensorHandler handler = shortTermSecondaryFuelTrimBank2Sensor;
			if (handler != null)
			{
				shortTermSecondaryFuelTrimBank2Sensor(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.LongTrimLabel, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		/// <summary>
		/// Raises completed with a FuelTrimShortB2; the trace line uses ShortBank2Label.
		/// </summary>
		protected virtual void OnLongTermSecondaryFuelTrimBank2SensorReceived(FuelTrimShortB2 e)
		{
			CompletedHandler handler = completed;
			if (handler != null)
			{
				completed(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.ShortBank2Label, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnAbsoluteFuelRailPressureSensorReceived(FuelPressureSensor e)
		{
			AbsoluteFuelRailPressureSensorHandler handler = absoluteFuelRailPressureSensor;
			if (handler != null)
			{
				absoluteFuelRailPressureSensor(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.PressureLabel, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		/// <summary>
		/// Raises dataReceived3, typed DataReceivedHandler7, with a ThrottlePositionSensor.
		/// </summary>
		protected virtual void OnRelativeAcceleratorPositionSensorReceived(ThrottlePositionSensor e)
		{
			DataReceivedHandler7 handler = dataReceived3;
			if (handler != null)
			{
				dataReceived3(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.ThrottleLabel, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		/// <summary>
		/// Raises errorOccurred2 with an EngineLoadSensor and logs EngineLoadLabel.
		/// </summary>
		protected virtual void OnHybridEVBatteryPackRemainingChargeSensorReceived(EngineLoadSensor e)
		{
			ErrorOccurredHandler handler = errorOccurred2;
			if (handler != null)
			{
				errorOccurred2(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.EngineLoadLabel, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnEngineOilTemperatureSensorReceived(AirTemperatureSensor e)
		{
			EngineOilTemperatureSensorHandler handler = engineOilTemperatureSensor;
			if (handler != null)
			{
				engineOilTemperatureSensor(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.TemperatureCaption, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnFuelInjectionTimingSensorReceived(FuelRailPressureSensor e)
		{
			FuelInjectionTimingSensorHandler handler = fuelInjectionTimingSensor;
			if (handler != null)
			{
				fuelInjectionTimingSensor(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.RailPressureLabel, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		/// <summary>
		/// Invokes engineFuelRateSensor, the field that the EngineFuelRateSensorReceived accessors
		/// pass to Subscribe and Unsubscribe.
		/// </summary>
		protected virtual void OnEngineFuelRateSensorReceived(FuelConsumption e)
		{
			EngineFuelRateSensorHandler handler = engineFuelRateSensor;
			if (handler != null)
			{
				engineFuelRateSensor(this, e);
			}
			// For this reading, LocalizedVolumeText supplies the logged display value.
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.LocalizedVolumeText, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnEmissionRequirementsSensorReceived(StatusReading2 e)
		{
			EmissionRequirementsSensorHandler handler = emissionRequirementsSensor;
			if (handler != null)
			{
				emissionRequirementsSensor(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.StatusText, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnDriverRequestedEngineTorqueSensorReceived(TemperatureReading3 e)
		{
			DriverRequestedEngineTorqueSensorHandler handler = driverRequestedEngineTorqueSensor;
			if (handler != null)
			{
				driverRequestedEngineTorqueSensor(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.TemperatureText, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		protected virtual void OnActualEngineTorqueSensorReceived(IntakeTemperatureReading e)
		{
			ActualEngineTorqueSensorHandler handler = actualEngineTorqueSensor;
			if (handler != null)
			{
				actualEngineTorqueSensor(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.IntakeTemperatureText, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		/// <summary>
		/// Raises deviceDetected with the reference-torque reading. This is the last logging raiser
		/// in the file.
		/// </summary>
		protected virtual void OnEngineReferenceTorqueSensorReceived(EngineReferenceTorqueReading e)
		{
			DeviceDetectedHandler handler = deviceDetected;
			if (handler != null)
			{
				deviceDetected(this, e);
			}
			TraceLogger.WriteMessage(string.Format(StringTable.GetString(9965), StringTable.GetString(9977) + e.Sensor, e.Name, e.PressureDisplayText, e.Unit, DateTime.Now.ToString(StringTable.GetString(9975))));
		}

		/// <summary>
		/// From here to the end, each raiser only invokes its field through ?. and writes no trace
		/// line, so these readings add nothing to the trace log.
		/// </summary>
		protected virtual void OnEngineTorqueDataSensorReceived(SensorValueSet e)
		{
			engineTorqueDataSensor?.Invoke(this, e);
		}

		protected virtual void OnAuxiliaryInputsOutputsSensorReceived(FlagsStatusResponse e)
		{
			auxiliaryInputsOutputsSensor?.Invoke(this, e);
		}

		protected virtual void OnMassAirFlowSensorReceived(DualUnitReadingResponse e)
		{
			massAirFlowSensor?.Invoke(this, e);
		}

		protected virtual void OnEngineCoolantTemperatureSensorReceived(DualTemperatureResponse e)
		{
			engineCoolantTemperatureSensor?.Invoke(this, e);
		}

		/// <summary>
		/// Intake air temperature readings go to connectionOpenedHandler.
		/// </summary>
		protected virtual void OnIntakeAirTemperatureSensorReceived(MultiTemperatureResponse e)
		{
			connectionOpenedHandler?.Invoke(this, e);
		}

		protected virtual void OnCommandedEGRandEGRErrorSensorReceived(PercentageFlagsResponse e)
		{
			commandedEGRandEGRErrorSensor?.Invoke(this, e);
		}

		protected virtual void OnExhaustGasRecirculationTemperatureSensorReceived(TemperatureReading4 e)
		{
			exhaustGasRecirculationTemperatureSensor?.Invoke(this, e);
		}

		/// <summary>
		/// Raises commandSentHandler, which is a different field from the commandSent field used by
		/// OnCommandedThrottleActuatorSensorReceived.
		/// </summary>
		protected virtual void OnCommandedThrottleActuatorControlAndRelativeThrottlePositionSensorReceived(PercentReading4 e)
		{
			commandSentHandler?.Invoke(this, e);
		}

		protected virtual void OnFuelPressureControlSensorReceived(ObdDataFrameA e)
		{
			fuelPressureControlSensor?.Invoke(this, e);
		}

		protected virtual void OnBoostPressureControlSensorReceived(ObdDataFrameB e)
		{
			boostPressureControlSensor?.Invoke(this, e);
		}

		/// <summary>
		/// Raises deviceFoundHandler, which is a different field from deviceFound, the field used
		/// for minutes run with the MIL on.
		/// </summary>
		protected virtual void OnVariableGeometryTurboControlSensorReceived(PercentPidReading e)
		{
			deviceFoundHandler?.Invoke(this, e);
		}

		/// <summary>
		/// This raiser and the nine after it invoke channel1Handlers through channel10Handlers in
		/// order: charge air cooler, exhaust gas bank 1 and bank 2, particulate filter bank 1 and
		/// bank 2, NOx data, NOx control, intake manifold pressure, SCR inducement and
		/// aftertreatment status.
		/// </summary>
		protected virtual void OnChargeAirCoolerTemperatureSensorReceived(TemperaturePidReading e)
		{
			channel1Handlers?.Invoke(this, e);
		}

		protected virtual void OnExhaustGasTemperatureBank1SensorReceived(ScaledWidePidReading e)
		{
			channel2Handlers?.Invoke(this, e);
		}

		protected virtual void OnExhaustGasTemperatureBank2SensorReceived(ScaledWidePidReadingAlt e)
		{
			channel3Handlers?.Invoke(this, e);
		}

		protected virtual void OnDieselParticulateFilterBank1SensorReceived(PressureFrame e)
		{
			channel4Handlers?.Invoke(this, e);
		}

		protected virtual void OnDieselParticulateFilterBank2SensorReceived(RailPressureFrame e)
		{
			channel5Handlers?.Invoke(this, e);
		}

		protected virtual void OnNOxSensorDataSensorReceived(QuadValueFrame e)
		{
			channel6Handlers?.Invoke(this, e);
		}

		protected virtual void OnNOxControlSystemSensorReceived(EngineRuntimeFrame e)
		{
			channel7Handlers?.Invoke(this, e);
		}

		protected virtual void OnIntakeManifoldAbsolutePressureSensorReceived(SensorReadingFrame e)
		{
			channel8Handlers?.Invoke(this, e);
		}

		protected virtual void OnSCRInducementSystemSensorReceived(StatusMessage e)
		{
			channel9Handlers?.Invoke(this, e);
		}

		protected virtual void OnDieselAftertreatmentStatusSensorReceived(EngineDataMessage e)
		{
			channel10Handlers?.Invoke(this, e);
		}

		/// <summary>
		/// The oxygen sensor threshold and first switch-time readings go to errorRaised2,
		/// connectionOpened2 and connectionClosed. The readings after them go to fields named after
		/// those readings.
		/// </summary>
		protected virtual void OnRichToLeanThresholdVoltageSensorReceived(VoltageReading e)
		{
			errorRaised2?.Invoke(this, e);
		}

		protected virtual void OnLeanToRichThresholdVoltageSensorReceived(PressureReading5 e)
		{
			connectionOpened2?.Invoke(this, e);
		}

		protected virtual void OnLowVoltageSwitchTimeSensorReceived(TemperatureReading5 e)
		{
			connectionClosed?.Invoke(this, e);
		}

		protected virtual void OnHighVoltageSwitchTimeSensorReceived(RatioReading e)
		{
			highVoltageSwitchTimeSensor?.Invoke(this, e);
		}

		protected virtual void OnRichToLeanSwitchTimeSensorReceived(PackedReading004 e)
		{
			richToLeanSwitchTimeSensor?.Invoke(this, e);
		}

		protected virtual void OnLeanToRichSwitchTimeSensorReceived(PackedReadingSecond004 e)
		{
			leanToRichSwitchTimeSensor?.Invoke(this, e);
		}

		protected virtual void OnMinimumSensorVoltageSensorReceived(PackedReading005 e)
		{
			minimumSensorVoltageSensor?.Invoke(this, e);
		}

		/// <summary>
		/// Maximum sensor voltage goes to disconnected2, a different field from disconnected.
		/// </summary>
		protected virtual void OnMaximumSensorVoltageSensorReceived(PackedReadingSecond005 e)
		{
			disconnected2?.Invoke(this, e);
		}

		/// <summary>
		/// Transition time, sensor period, TID and O2 TID readings go to firstHandler through
		/// fourthHandler, in that order.
		/// </summary>
		protected virtual void OnTimeBetweenSensorTransitionsSensorReceived(PackedReading04 e)
		{
			firstHandler?.Invoke(this, e);
		}

		protected virtual void OnSensorPeriodSensorReceived(PackedReadingSecond04 e)
		{
			secondHandler?.Invoke(this, e);
		}

		protected virtual void OnTidSensorReceived(ReadingEventArgs e)
		{
			thirdHandler?.Invoke(this, e);
		}

		protected virtual void OnO2TidSensorReceived(PidDataEventArgs e)
		{
			fourthHandler?.Invoke(this, e);
		}

		/// <summary>
		/// TID monitoring test results go to progressHandler.
		/// </summary>
		protected virtual void OnTidMonitoringTestsSensorReceived(SensorDataEventArgs e)
		{
			progressHandler?.Invoke(this, e);
		}

		/// <summary>
		/// Trouble codes go to dataReceived4, while the MIL variant below has its own dtcMilSensor
		/// field.
		/// </summary>
		protected virtual void OnDtcSensorReceived(MessageEventArgs e)
		{
			dataReceived4?.Invoke(this, e);
		}

		protected virtual void OnDtcMilSensorReceived(ProtocolEventArgs e)
		{
			dtcMilSensor?.Invoke(this, e);
		}

		protected virtual void OnClearTroubleCodesReceived(ConnectionStateEventArgs e)
		{
			clearTroubleCodes?.Invoke(this, e);
		}

		/// <summary>
		/// The three fuel consumption raisers use alertHandler, closedHandler and
		/// fuelConsumption5eEngineRate. Only the last of these is exposed through the custom event
		/// accessors above.
		/// </summary>
		protected virtual void OnFuelConsumptionReceived(FuelEconomyEventArgs e)
		{
			alertHandler?.Invoke(this, e);
		}

		protected virtual void OnFuelConsumptionMAPReceived(FuelFlowArgs e)
		{
			closedHandler?.Invoke(this, e);
		}

		protected virtual void OnFuelConsumption5eEngineRateReceived(FuelEconomyArgs e)
		{
			fuelConsumption5eEngineRate?.Invoke(this, e);
		}

		protected virtual void OnMessageCountVinSensorReceived(ValueSensor e)
		{
			messageCountVinSensor?.Invoke(this, e);
		}

		/// <summary>
		/// The VIN reading and the calibration-ID message count go to seventhHandler and
		/// eighthHandler.
		/// </summary>
		protected virtual void OnVehicleIdentificationNumberSensorReceived(PackedSensor e)
		{
			seventhHandler?.Invoke(this, e);
		}

		protected virtual void OnMessageCountCalIDSensorReceived(IndexedSensor e)
		{
			eighthHandler?.Invoke(this, e);
		}

		protected virtual void OnCalibrationIdentificationsSensorReceived(HexDataResponse e)
		{
			calibrationIdentificationsSensor?.Invoke(this, e);
		}

		protected virtual void OnMessageCountCVNSensorReceived(BlockCountResponse e)
		{
			messageCountCVNSensor?.Invoke(this, e);
		}

		protected virtual void OnCalibrationVerificationNumberSensorReceived(DecimalDataResponse e)
		{
			calibrationVerificationNumberSensor?.Invoke(this, e);
		}

		/// <summary>
		/// The in-use performance tracking count and data go to disconnectedHandler and
		/// dataHandler.
		/// </summary>
		protected virtual void OnMessageCountIPTSensorReceived(StatusResponse e)
		{
			disconnectedHandler?.Invoke(this, e);
		}

		protected virtual void OnInUsePerformanceTrackingSensorReceived(DeviceInfoResponse e)
		{
			dataHandler?.Invoke(this, e);
		}

		/// <summary>
		/// The CAN VIN reading goes to errorHandler; the two CAN calibration raisers after it use
		/// fields named after their readings.
		/// </summary>
		protected virtual void OnVehicleIdentificationCanNumberSensorReceived(SensorTextEventArgs e)
		{
			errorHandler?.Invoke(this, e);
		}

		protected virtual void OnCalibrationIdentificationsCanSensorReceived(SensorRecordEventArgs e)
		{
			calibrationIdentificationsCanSensor?.Invoke(this, e);
		}

		protected virtual void OnCalibrationVerificationNumberCanSensorReceived(SensorBatchEventArgs e)
		{
			calibrationVerificationNumberCanSensor?.Invoke(this, e);
		}

		/// <summary>
		/// OBD monitor ID frames are delivered to obdmidSensor as FrameParsedEventArgs, with no
		/// trace line.
		/// </summary>
		protected virtual void OnOBDMIDSensorReceived(FrameParsedEventArgs e)
		{
			obdmidSensor?.Invoke(this, e);
		}
	}
}
