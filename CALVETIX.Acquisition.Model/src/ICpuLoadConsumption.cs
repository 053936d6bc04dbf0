/*
 * Exposes read-only CPU load factors for DAQ, ODT and ODT entries, plus a ushort-keyed factor
 * table.
 */
using System.Collections;
using System.Collections.Generic;

namespace CALVETIX.Acquisition.Model
{
	public interface ICpuLoadConsumption
	{
		double CpuLoadDaqFactor { get; }
		double CpuLoadOdtFactorDaq { get; }
		double CpuLoadOdtEntryFactor { get; }

		IDictionary<ushort, double> OdtEntrySizeFactorTable { get; }
	}
}
