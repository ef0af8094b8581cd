/*
 * Packages a log level, message, optional details and optional string data for an exception
 * notification, and renders them as multi-line text. Data holds the caller's dictionary reference,
 * so later changes to it show in ToString.
 */
using Microsoft.Extensions.Logging;

using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace Acme.Wattle.DomainObjects.Interfaces
{
	public sealed class ExceptionPolicyNotfication
	{
		public readonly LogLevel            Level;
		public readonly string              Message;
		public readonly string              Details;
		public readonly Dictionary< 
			string, 
			string >                        Data;

		
		[MethodImpl( MethodImplOptions.AggressiveInlining )]
		public ExceptionPolicyNotfication( LogLevel                           level,
										   string                             message,
										   string                             details = null,
									       Dictionary< string, string >       data    = null )
		{
			Level    = level;
			Message  = message;
			Details  = details;
			Data     = data;
		}

		
		[MethodImpl( MethodImplOptions.AggressiveInlining )]
		public override string ToString()
		{
			var sb = new StringBuilder();

			sb.AppendLine( $"Level = {Level}" );
			sb.AppendLine( "Message = " + Message );
			
			// Null details or data are skipped, so level and message alone yield two lines.
			if( Details != null )
			{
				sb.AppendLine( "Details = " + Details );
			}
			if( Data != null )
			{
				sb.AppendLine( $"Data ({Data.Count}) :" );

				// Pairs print in the dictionary's enumeration order, one "key : value" per line.
				foreach( var kv in Data )
				{
					sb.AppendLine( kv.Key + " : " + kv.Value );
				}
			}

			return sb.ToString();
		}
	}
}
