using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace TaskSTRun
{
	/// <summary>
	/// An imported function: its name (null for an import by ordinal) and the address its IAT
	/// slot holds now.
	/// </summary>
	public class ExportFonction
	{
		public string Name;
		public ulong Adress;
		public PeParser.FakedState isFaked;
		/// <summary>
		/// The module that holds Adress; the imported DLL's own module when no module holds it.
		/// </summary>
		public ProcessModule ParentModule;
	}

	/// <summary>
	/// An imported DLL and the functions imported from it.
	/// </summary>
	public class DLLModule
	{
		public string Name;
		public List<ExportFonction> Exported = new List<ExportFonction>();
	}

	/// <summary>
	/// Reads the import address table (IAT) of a process's main module from that process's memory,
	/// and tells which imported functions now point outside the DLL they were imported from.
	/// </summary>
	public class PeParser
	{
		public enum FakedState
		{
			MOD_NOTFOUND,		// the imported DLL is not loaded under that name: nothing to compare
			MOD_CLEAN,			// the address lies in the imported DLL
			MOD_FAK,			// the address lies in another loaded module
			MOD_FAK_NOTFOUND	// the address lies in no loaded module
		}

		public class ImportTable
		{
			public List<DLLModule> Modules = new List<DLLModule>();
		}

		private const int PROCESS_VM_READ = 0x0010;
		private const int PROCESS_QUERY_INFORMATION = 0x0400;
		private const ulong ORDINAL_FLAG32 = 0x80000000;
		private const ulong ORDINAL_FLAG64 = 0x8000000000000000;

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern IntPtr OpenProcess(int dwDesiredAccess, bool bInheritHandle, int dwProcessId);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool ReadProcessMemory(IntPtr hProcess, IntPtr lpBaseAddress, byte[] lpBuffer, IntPtr nSize, out IntPtr lpNumberOfBytesRead);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool CloseHandle(IntPtr hObject);

		public ImportTable iat = new ImportTable();

		private Process p;
		private IntPtr handle;
		private long imageBase;

		/// <summary>
		/// Reads the main module's PE image (PE32 or PE32+) and its import directory; throws when
		/// the image cannot be read.
		/// </summary>
		public PeParser(Process process)
		{
			p = process;
			imageBase = p.MainModule.BaseAddress.ToInt64();
			handle = OpenProcess(PROCESS_VM_READ | PROCESS_QUERY_INFORMATION, false, p.Id);
			if (handle == IntPtr.Zero)
				throw new InvalidOperationException("Cannot open process " + p.Id);

			try
			{
				ReadImports();
			}
			finally
			{
				CloseHandle(handle);
			}
		}

		private void ReadImports()
		{
			byte[] dos = Read(imageBase, 0x40);
			if (dos[0] != 'M' || dos[1] != 'Z')
				throw new BadImageFormatException("No DOS header");

			long ntHeaders = imageBase + BitConverter.ToInt32(dos, 0x3C);
			// Signature (4), file header (20), then the optional header up to its data directories.
			byte[] nt = Read(ntHeaders, 24 + 112 + 16 * 8);
			if (BitConverter.ToUInt32(nt, 0) != 0x4550)
				throw new BadImageFormatException("No PE header");

			bool pe64 = BitConverter.ToUInt16(nt, 24) == 0x20B;
			// The import directory is entry 1 of the data directories.
			int importDirectory = 24 + (pe64 ? 112 : 96) + 8;
			uint importRva = BitConverter.ToUInt32(nt, importDirectory);
			if (importRva == 0)
				return;

			int thunkSize = pe64 ? 8 : 4;
			ulong ordinalFlag = pe64 ? ORDINAL_FLAG64 : ORDINAL_FLAG32;

			for (long descriptor = imageBase + importRva; ; descriptor += 20)
			{
				byte[] desc = Read(descriptor, 20);
				uint originalFirstThunk = BitConverter.ToUInt32(desc, 0);
				uint nameRva = BitConverter.ToUInt32(desc, 12);
				uint firstThunk = BitConverter.ToUInt32(desc, 16);
				if (nameRva == 0 && firstThunk == 0)
					break;

				DLLModule dll = new DLLModule();
				dll.Name = ReadString(imageBase + nameRva);

				// The lookup table keeps the names; the IAT itself now holds the bound addresses.
				long lookup = imageBase + (originalFirstThunk != 0 ? originalFirstThunk : firstThunk);
				long slot = imageBase + firstThunk;
				for (int i = 0; ; i++)
				{
					ulong entry = ReadThunk(lookup + i * thunkSize, pe64);
					if (entry == 0)
						break;

					ExportFonction func = new ExportFonction();
					if ((entry & ordinalFlag) == 0)
						func.Name = ReadString(imageBase + (long)(entry & 0x7FFFFFFF) + 2);	// after the hint
					func.Adress = ReadThunk(slot + i * thunkSize, pe64);
					dll.Exported.Add(func);
				}
				iat.Modules.Add(dll);
			}
		}

		/// <summary>
		/// Compares each function's address with the loaded modules of the process.
		/// </summary>
		public void CheckHooks()
		{
			List<ProcessModule> modules = new List<ProcessModule>();
			foreach (ProcessModule module in p.Modules)
				modules.Add(module);

			foreach (DLLModule dll in iat.Modules)
			{
				ProcessModule imported = GetModuleByName(dll.Name, p);
				foreach (ExportFonction func in dll.Exported)
				{
					ProcessModule holder = modules.Find(m => func.Adress >= (ulong)m.BaseAddress.ToInt64() &&
					                                         func.Adress < (ulong)m.BaseAddress.ToInt64() + (ulong)m.ModuleMemorySize);
					if (imported == null)
					{
						func.isFaked = FakedState.MOD_NOTFOUND;
						func.ParentModule = holder;
					}
					else if (holder == null)
					{
						func.isFaked = FakedState.MOD_FAK_NOTFOUND;
						func.ParentModule = imported;
					}
					else
					{
						func.isFaked = holder.BaseAddress == imported.BaseAddress ? FakedState.MOD_CLEAN : FakedState.MOD_FAK;
						func.ParentModule = holder;
					}
				}
			}
		}

		/// <summary>
		/// The loaded module of that name, case ignored, or null.
		/// </summary>
		public static ProcessModule GetModuleByName(string name, Process p)
		{
			foreach (ProcessModule module in p.Modules)
			{
				if (string.Equals(module.ModuleName, name, StringComparison.OrdinalIgnoreCase))
					return module;
			}
			return null;
		}

		private byte[] Read(long address, int size)
		{
			byte[] buffer = new byte[size];
			IntPtr read;
			if (!ReadProcessMemory(handle, new IntPtr(address), buffer, new IntPtr(size), out read) || read.ToInt64() != size)
				throw new InvalidOperationException("Cannot read the memory of process " + p.Id + " at 0x" + address.ToString("X"));
			return buffer;
		}

		private ulong ReadThunk(long address, bool pe64)
		{
			return pe64 ? BitConverter.ToUInt64(Read(address, 8), 0) : BitConverter.ToUInt32(Read(address, 4), 0);
		}

		/// <summary>
		/// A NUL-terminated ASCII string, read in small pieces so that no read crosses far past it.
		/// </summary>
		private string ReadString(long address)
		{
			StringBuilder sb = new StringBuilder();
			for (; ; address += 16)
			{
				byte[] chunk = Read(address, 16);
				int end = Array.IndexOf(chunk, (byte)0);
				sb.Append(Encoding.ASCII.GetString(chunk, 0, end == -1 ? 16 : end));
				if (end != -1)
					return sb.ToString();
			}
		}
	}
}
