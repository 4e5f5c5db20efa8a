/*
 * Maps Java class names in five Java packages to managed types. RegisterPackages gives TypeManager
 * each package name with a converter. When a Java class from one of those packages needs a managed
 * type, its converter builds that package's mapping table on first use and passes it to Lookup,
 * which resolves the matched managed name through Type.GetType.
 */
using Android.Runtime;
using System;

namespace Java.Interop {
	class __TypeRegistrations {
		/// <summary>
		/// Each of these five arrays stays null until its package's lookup method first runs, then
		/// holds that package's entries in "javaName:managedName" form.
		/// </summary>
		static string[] package_com_miredex_ads_mappings;
		static string[] package_com_miredex_net_streaming_proxy_client_mappings;
		static string[] package_com_miredex_net_streaming_proxy_dataprovider_rtp_mappings;
		static string[] package_com_miredex_net_streaming_proxy_mappings;
		static string[] package_com_miredex_net_streaming_proxy_server_mappings;

		public static void RegisterPackages ()
		{
			// The two arrays are paired by index, so the third package name is served by the third
			// converter; a new package must go into both arrays at the same position.
			TypeManager.RegisterPackages (
					new string[] { "com/miredex/ads", "com/miredex/net/streaming/proxy/client", "com/miredex/net/streaming/proxy/dataprovider/rtp", "com/miredex/net/streaming/proxy", "com/miredex/net/streaming/proxy/server" },
					new System.Converter<string, Type>[] { new System.Converter<string, Type>(lookup_com_miredex_ads_package), new System.Converter<string, Type>(lookup_com_miredex_net_streaming_proxy_client_package), new System.Converter<string, Type>(lookup_com_miredex_net_streaming_proxy_dataprovider_rtp_package), new System.Converter<string, Type>(lookup_com_miredex_net_streaming_proxy_package), new System.Converter<string, Type>(lookup_com_miredex_net_streaming_proxy_server_package) });
		}

		/// <summary>
		/// Returns null when the Java name has no entry in the given table; otherwise returns the
		/// managed type that the matched name resolves to.
		/// </summary>
		static Type Lookup (string[] mappings, string javaType)
		{
			var managedType = TypeManager.LookupTypeMapping (mappings, javaType);
			if (managedType is null) {
				return null;
			}
			// Type.GetType returns null rather than throwing when the name cannot be resolved, so
			// callers get null in both failure cases.
			return Type.GetType (managedType);
		}


		static Type lookup_com_miredex_ads_package (string klass) {
			// The table is built only on the first call, and later calls reuse the stored array.
			if (package_com_miredex_ads_mappings == null) {
				package_com_miredex_ads_mappings = new string [] {
					"com/miredex/ads/Ad:Com.Miredex.Ads.Ad",
				};
			}
			return Lookup (package_com_miredex_ads_mappings, klass);
		}

		/// <summary>
		/// Works like the ads lookup; this package and the next three each list one entry, for the
		/// nested ErrorDetail type of a StateChangedListener.
		/// </summary>
		static Type lookup_com_miredex_net_streaming_proxy_client_package (string klass) {
			if (package_com_miredex_net_streaming_proxy_client_mappings == null) {
				package_com_miredex_net_streaming_proxy_client_mappings = new string [] {
					"com/miredex/net/streaming/proxy/client/Client$StateChangedListener$ErrorDetail:Com.Miredex.Net.Streaming.Proxy.Client.Client/StateChangedListenerErrorDetail",
				};
			}
			return Lookup (package_com_miredex_net_streaming_proxy_client_mappings, klass);
		}

		static Type lookup_com_miredex_net_streaming_proxy_dataprovider_rtp_package (string klass) {
			if (package_com_miredex_net_streaming_proxy_dataprovider_rtp_mappings == null) {
				package_com_miredex_net_streaming_proxy_dataprovider_rtp_mappings = new string [] {
					"com/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener$ErrorDetail:Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider/StateChangedListenerErrorDetail",
				};
			}
			return Lookup (package_com_miredex_net_streaming_proxy_dataprovider_rtp_mappings, klass);
		}

		static Type lookup_com_miredex_net_streaming_proxy_package (string klass) {
			if (package_com_miredex_net_streaming_proxy_mappings == null) {
				package_com_miredex_net_streaming_proxy_mappings = new string [] {
					"com/miredex/net/streaming/proxy/Proxy$StateChangedListener$ErrorDetail:Com.Miredex.Net.Streaming.Proxy.Proxy/StateChangedListenerErrorDetail",
				};
			}
			return Lookup (package_com_miredex_net_streaming_proxy_mappings, klass);
		}

		static Type lookup_com_miredex_net_streaming_proxy_server_package (string klass) {
			if (package_com_miredex_net_streaming_proxy_server_mappings == null) {
				package_com_miredex_net_streaming_proxy_server_mappings = new string [] {
					"com/miredex/net/streaming/proxy/server/Server$StateChangedListener$ErrorDetail:Com.Miredex.Net.Streaming.Proxy.Server.Server/StateChangedListenerErrorDetail",
				};
			}
			// Any other name from this package comes back as null.
			return Lookup (package_com_miredex_net_streaming_proxy_server_mappings, klass);
		}
	}
}
