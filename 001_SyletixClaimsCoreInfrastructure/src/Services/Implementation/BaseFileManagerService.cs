using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using System;
using System.Threading.Tasks;

namespace Syletix.Claims.Core.Infrastructure.Services.Implementation
{
	/// <summary>
	/// Platform projects supply the actual file storage; this class only forwards to their
	/// implementations.
	/// </summary>
	public abstract class BaseFileManagerService : IFileManagerService
	{
		protected abstract Task<string> WriteForSpecificPlatform(string fileName, byte[] data);
		protected abstract Task<byte[]> ReadForSpecificPlatform(string filePath);

		/// <summary>
		/// Escribe el archivo.
		/// </summary>
		/// <param name="fileName">Ruta del archivo a acceder</param>
		/// <param name="data">Bytes del archivo a escribir</param>
		/// <returns>Ruta parcial del archivo.</returns>
		public async Task<string> Write(string fileName, byte[] data)
		{
			return await WriteForSpecificPlatform(fileName, data);
		}

		public async Task<byte[]> Read(string filePath)
		{
			try
			{
				return await ReadForSpecificPlatform(filePath);
			}
			catch (Exception e)
			{
				// Rethrowing with "throw e" resets the stack trace to this method, so the original
				// read location is lost.
				throw e;
			}
		}
	}
}
