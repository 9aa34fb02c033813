namespace com.cynotec.OBDIIAndroid
{
	/// <summary>
	/// MonitorStatus2 holds one 32-bit status word, fixed at construction, and exposes its bits and
	/// bit groups as read-only properties. A clear bit reads as "Present" and a set bit reads as
	/// "Not Present".
	/// </summary>
	public class MonitorStatus2
	{
		/// <summary>
		/// The top byte holds a flag bit and a 7-bit count. The lower three bytes hold per-item
		/// flags that the properties below test one bit at a time.
		/// </summary>
		uint status = 0;
		/// <summary>
		/// Selector only stores and returns the int in selector; none of the status properties read
		/// it.
		/// </summary>
		public int Selector
		{
			get
			{
				return selector;
			}
			set
			{
				selector=value;
			}
		}
		/// <summary>
		/// MilOn shifts the top byte down and tests its high bit, which is bit 31 of status.
		/// Example: status 0x83000000 gives a top byte of 0x83, and 0x83 &amp; 0x80 is non-zero, so
		/// the result is true.
		/// </summary>
		public bool MilOn
		{
			get
			{
				if(((this.status>>24)&(uint)(0x80))==0)
				{
					return false;
				}
				return true;
			}
		}
		/// <summary>
		/// DtcCount takes the low seven bits of the top byte, so its range is 0 to 127. Example:
		/// 0x83000000 gives 0x83 &amp; 0x7F = 3.
		/// </summary>
		public uint DtcCount
		{
			get
			{
				return (this.status >> 24) & (uint)(0x7f);
			}
		}
		int selector=0;
		bool monitorFlag = false;
		/// <summary>
		/// MonitorFlag tests bit 19 of status directly and does not read the monitorFlag field.
		/// EgrMonitorStatus and EvapSupportStatus test the same bit.
		/// </summary>
		public bool MonitorFlag
		{
			get
			{
				return ((this.status)&(uint)(0x80000))!=0;
			}
		}
		/// <summary>
		/// Bits 16, 17 and 18 (0x10000, 0x20000, 0x40000) each drive one two-way property here.
		/// </summary>
		public string ComprehensiveComponentStatus
		{
			get
			{
				if(((this.status)&(uint)(0x10000))==0)
				{
					return "Present";
				}
				else
				{
					return "Not Present";
				}
			}
		}
		public string FuelSystemStatus
		{
			get
			{
				if(((this.status)&(uint)(0x20000))==0)
				{
					return "Present";
				}
				else
				{
					return "Not Present";
				}
			}
		}
		public string MisfireStatus
		{
			get
			{
				if (((this.status) & (uint)(0x40000)) == 0)
				{
					return "Present";
				}
				else
				{
					return "Not Present";
				}
			}
		}
		public string EgrMonitorStatus
		{
			get
			{
				// Besides returning the text, this getter stores the tested bit in monitorFlag as
				// a side effect of each read.
				bool isSet=((this.status)&(uint)(0x80000))!=0;
				monitorFlag=isSet;
				if(!isSet)
				{
					return "Present";
				}
				return "Not Present";
			}
		}
		/// <summary>
		/// Each "-General" property is gated by another property. Its own bit is consulted only
		/// when the gating property returns "Not Present"; otherwise it returns "Not
		/// Present-General". Callers comparing results must tell "NotPresent-General" (gate met,
		/// bit set) apart from "Not Present-General" (gate not met). Example: status 0x110000 has
		/// bit 16 set, so the gate passes; bit 20 is also set, so the result is
		/// "NotPresent-General".
		/// </summary>
		public string EvaporativeMonitorStatus
		{
			get
			{
				// The gate compares against the exact string returned by
				// ComprehensiveComponentStatus, so changing that text changes which branch runs
				// here.
				if(this.ComprehensiveComponentStatus=="Not Present")
				{
					if(((this.status)&(uint)(0x100000))==0)
					{
						return "Present-General";
					}
					return "NotPresent-General";
				}
				return "Not Present-General";
			}
		}
		/// <summary>
		/// Gated by bit 17 through FuelSystemStatus, this tests bit 21 (0x200000).
		/// </summary>
		public string AuxiliarySystemStatus
		{
			get
			{
				if(this.FuelSystemStatus=="Not Present")
				{
					if(((this.status)&(uint)(0x200000))==0)
					{
						return "Present-General";
					}
					return "NotPresent-General";
				}
				return "Not Present-General";
			}
		}
		/// <summary>
		/// Gated by bit 18 through MisfireStatus, this tests bit 22 (0x400000).
		/// </summary>
		public string SecondaryAirMonitorStatus
		{
			get
			{
				if(this.MisfireStatus=="Not Present")
				{
					if(((this.status)&(uint)(0x400000))==0)
					{
						return "Present-General";
					}
					return "NotPresent-General";
				}
				return "Not Present-General";
			}
		}
		/// <summary>
		/// Bits 8 through 15 (0x100 to 0x8000) map to one two-way property each, in ascending order
		/// starting here.
		/// </summary>
		public string CatalystMonitorStatus
		{
			get
			{
				if(((this.status)&(uint)(0x100))==0)
				{
					return "Present";
				}
				else
				{
					return "Not Present";
				}
			}
		}
		public string HeatedCatalystMonitorStatus
		{
			get
			{
				if(((this.status)&(uint)(0x200))==0)
				{
					return "Present";
				}
				else
				{
					return "Not Present";
				}
			}
		}
		public string EvapSystemMonitorStatus
		{
			get
			{
				if(((this.status)&(uint)(0x400))==0)
				{
					return "Present";
				}
				else
				{
					return "Not Present";
				}
			}
		}
		public string SecondaryAirSystemStatus
		{
			get
			{
				if(((this.status)&(uint)(0x800))==0)
				{
					return "Present";
				}
				else
				{
					return "Not Present";
				}
			}
		}
		public string AcRefrigerantMonitorStatus
		{
			get
			{
				if(((this.status)&(uint)(0x1000))==0)
				{
					return "Present";
				}
				else
				{
					return "Not Present";
				}
			}
		}
		public string OxygenSensorMonitorStatus
		{
			get
			{
				if(((this.status)&(uint)(0x2000))==0)
				{
					return "Present";
				}
				else
				{
					return "Not Present";
				}
			}
		}
		public string OxygenSensorHeaterMonitorStatus
		{
			get
			{
				if(((this.status)&(uint)(0x4000))==0)
				{
					return "Present";
				}
				else
				{
					return "Not Present";
				}
			}
		}
		public string EgrVvtMonitorStatus
		{
			get
			{
				if(((this.status)&(uint)(0x8000))==0)
				{
					return "Present";
				}
				else
				{
					return "Not Present";
				}
			}
		}
		/// <summary>
		/// NmhcCatalystStatus through GasolineParticulateStatus pair the gates on bits 8 to 15 with
		/// low bits 0 to 7, in the same order. Example: status 0x0101 sets bit 8, so the catalyst
		/// gate passes; bit 0 is also set, so the result is "NotPresent-General".
		/// </summary>
		public string NmhcCatalystStatus
		{
			get
			{
				if(this.CatalystMonitorStatus=="Not Present")
				{
					if(((this.status)&(uint)(1))==0)
					{
						return "Present-General";
					}
					return "NotPresent-General";
				}
				return "Not Present-General";
			}
		}
		public string NoxAftertreatmentStatus
		{
			get
			{
				if(this.HeatedCatalystMonitorStatus=="Not Present")
				{
					if(((this.status)&(uint)(2))==0)
					{
						return "Present-General";
					}
					return "NotPresent-General";
				}
				return "Not Present-General";
			}
		}
		public string BoostPressureStatus
		{
			get
			{
				if(this.EvapSystemMonitorStatus=="Not Present")
				{
					if(((this.status)&(uint)(4))==0)
					{
						return "Present-General";
					}
					return "NotPresent-General";
				}
				return "Not Present-General";
			}
		}
		public string ExhaustGasSensorStatus
		{
			get
			{
				if(this.SecondaryAirSystemStatus=="Not Present")
				{
					if(((this.status)&(uint)(8))==0)
					{
						return "Present-General";
					}
					return "NotPresent-General";
				}
				return "Not Present-General";
			}
		}
		public string PmFilterStatus
		{
			get
			{
				if(this.AcRefrigerantMonitorStatus=="Not Present")
				{
					if(((this.status)&(uint)(0x0010))==0)
					{
						return "Present-General";
					}
					return "NotPresent-General";
				}
				return "Not Present-General";
			}
		}
		public string VariableValveTimingStatus
		{
			get
			{
				if(this.OxygenSensorMonitorStatus=="Not Present")
				{
					if(((this.status)&(uint)(0x0020))==0)
					{
						return "Present-General";
					}
					return "NotPresent-General";
				}
				return "Not Present-General";
			}
		}
		public string ColdStartAidStatus
		{
			get
			{
				if(this.OxygenSensorHeaterMonitorStatus=="Not Present")
				{
					if(((this.status)&(uint)(0x0040))==0)
					{
						return "Present-General";
					}
					return "NotPresent-General";
				}
				return "Not Present-General";
			}
		}
		public string GasolineParticulateStatus
		{
			get
			{
				if(this.EgrVvtMonitorStatus=="Not Present")
				{
					if(((this.status)&(uint)(0x0080))==0)
					{
						return "Present-General";
					}
					return "NotPresent-General";
				}
				return "Not Present-General";
			}
		}
		/// <summary>
		/// This second group of two-way readings uses bits 24, 23, 21, 19, 18 and 17, several of
		/// which other properties also test. Bit 24 is the lowest bit of the top byte, so it also
		/// counts toward DtcCount.
		/// </summary>
		public string ExhaustSensorSupportStatus
		{
			get
			{
				if(((this.status)&(uint)(0x1000000))==0)
				{
					return "Present";
				}
				else
				{
					return "Not Present";
				}
			}
		}
		public string VvtSystemSupportStatus
		{
			get
			{
				if(((this.status)&(uint)(0x800000))==0)
				{
					return "Present";
				}
				else
				{
					return "Not Present";
				}
			}
		}
		public string CatalystSupportStatus
		{
			get
			{
				if(((this.status)&(uint)(0x200000))==0)
				{
					return "Present";
				}
				else
				{
					return "Not Present";
				}
			}
		}
		public string EvapSupportStatus
		{
			get
			{
				if(((this.status)&(uint)(0x80000))==0)
				{
					return "Present";
				}
				else
				{
					return "Not Present";
				}
			}
		}
		public string SecondaryAirSupportStatus
		{
			get
			{
				if(((this.status)&(uint)(0x40000))==0)
				{
					return "Present";
				}
				else
				{
					return "Not Present";
				}
			}
		}
		public string AcSupportStatus
		{
			get
			{
				if(((this.status)&(uint)(0x20000))==0)
				{
					return "Present";
				}
				else
				{
					return "Not Present";
				}
			}
		}
		/// <summary>
		/// The support-gated readings pair each support gate with a low bit. The exhaust sensor
		/// gate uses bit 0, VVT uses bit 1, catalyst uses bit 3, evap uses bit 5, secondary air
		/// uses bit 6 and AC uses bit 7; this group reads neither bit 2 nor bit 4.
		/// </summary>
		public string OxygenSensorSupportStatus
		{
			get
			{
				if(this.ExhaustSensorSupportStatus=="Not Present")
				{
					if(((this.status)&(uint)(1))==0)
					{
						return "Present-General";
					}
					return "NotPresent-General";
				}
				return "Not Present-General";
			}
		}
		public string OxygenHeaterSupportStatus
		{
			get
			{
				if(this.VvtSystemSupportStatus=="Not Present")
				{
					if(((this.status)&(uint)(2))==0)
					{
						return "Present-General";
					}
					return "NotPresent-General";
				}
				return "Not Present-General";
			}
		}
		public string EgrSupportStatus
		{
			get
			{
				if(this.CatalystSupportStatus=="Not Present")
				{
					if(((this.status)&(uint)(8))==0)
					{
						return "Present-General";
					}
					return "NotPresent-General";
				}
				return "Not Present-General";
			}
		}
		public string HeatedCatalystSupportStatus
		{
			get
			{
				if(this.EvapSupportStatus=="Not Present")
				{
					if(((this.status)&(uint)(0x0020))==0)
					{
						return "Present-General";
					}
					return "NotPresent-General";
				}
				return "Not Present-General";
			}
		}
		public string NmhcSupportStatus
		{
			get
			{
				if(this.SecondaryAirSupportStatus=="Not Present")
				{
					if(((this.status)&(uint)(0x0040))==0)
					{
						return "Present-General";
					}
					return "NotPresent-General";
				}
				return "Not Present-General";
			}
		}
		public string NoxSupportStatus
		{
			get
			{
				if(this.AcSupportStatus=="Not Present")
				{
					if(((this.status)&(uint)(0x0080))==0)
					{
						return "Present-General";
					}
					return "NotPresent-General";
				}
				return "Not Present-General";
			}
		}
		/// <summary>
		/// The constructor is the only code that writes status, so every getter reads the same word
		/// on every call.
		/// </summary>
		public MonitorStatus2(uint value)
		{
			status=value;
		}
	}
}
