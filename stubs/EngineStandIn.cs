// Stand-in for the engine's COM object, which is a Windows COM server that no machine here has. It
// offers one connection point for each source interface that it is built with, and plays the engine
// by sending notices to every advised sink.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace LMHypKernelWrp9.Stubs
{
	/// <summary>
	/// Holds one connection point for each offered source interface, found by the interface's GUID.
	/// </summary>
	public class EngineStandIn : IConnectionPointContainer
	{
		/// <summary>
		/// What a COM server answers when it has no connection point for the asked id.
		/// </summary>
		private const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);

		private Dictionary<Guid, ConnectionPoint> m_ConnectionPoints = new Dictionary<Guid, ConnectionPoint>();

		public EngineStandIn(params Type[] sourceInterfaces)
		{
			foreach (Type sourceInterface in sourceInterfaces)
			{
				m_ConnectionPoints[sourceInterface.GUID] = new ConnectionPoint();
			}
		}

		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			ConnectionPoint connectionPoint;
			if (!m_ConnectionPoints.TryGetValue(riid, out connectionPoint))
			{
				throw new COMException("No connection point for " + riid, CONNECT_E_NOCONNECTION);
			}
			ppCP = connectionPoint;
		}

		/// <summary>
		/// Sends one notice to every sink advised on T's connection point, in the order of advice.
		/// </summary>
		public void Raise<T>(Action<T> notice)
		{
			foreach (object sink in new List<object>(m_ConnectionPoints[typeof(T).GUID].m_Sinks.Values))
			{
				notice((T)sink);
			}
		}

		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
		{
			throw new NotSupportedException();
		}

		private sealed class ConnectionPoint : IConnectionPoint
		{
			public SortedDictionary<int, object> m_Sinks = new SortedDictionary<int, object>();

			private int m_nLastCookie = 0;

			public void Advise(object pUnkSink, out int pdwCookie)
			{
				pdwCookie = ++m_nLastCookie;
				m_Sinks.Add(pdwCookie, pUnkSink);
			}

			public void Unadvise(int dwCookie)
			{
				m_Sinks.Remove(dwCookie);
			}

			public void GetConnectionInterface(out Guid pIID)
			{
				throw new NotSupportedException();
			}

			public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
			{
				throw new NotSupportedException();
			}

			public void EnumConnections(out IEnumConnections ppEnum)
			{
				throw new NotSupportedException();
			}
		}
	}
}
