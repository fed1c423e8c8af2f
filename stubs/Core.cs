// Stand-in for the host framework: results, defaults, conversions, exceptions and local strings.
using System;
using System.IO;
using System.Resources;

namespace Welririx.Core
{
	/// <summary>How bad a result is; the worse of two is the greater.</summary>
	public enum ResultSeverity { Success, NoDataFound, Error }

	/// <summary>The outcome of an operation: a success, a success that found no data, or an error.</summary>
	public class Result
	{
		public static readonly Result Success = new Result(0, ResultSeverity.Success, null);
		public static readonly Result NoDataFound = new Result(0, ResultSeverity.NoDataFound, null);

		public readonly long Code;
		public readonly ResultSeverity Severity;
		public readonly Exception Exception;

		public Result(long code, ResultSeverity severity, Exception exception)
		{
			Code = code;
			Severity = severity;
			Exception = exception;
		}

		public bool IsSuccess { get { return Severity != ResultSeverity.Error; } }

		public bool IsNoDataFound { get { return Severity == ResultSeverity.NoDataFound; } }

		public static Result operator +(Result a, Result b)
		{
			return b.Severity > a.Severity ? b : a;
		}

		public override string ToString()
		{
			return Severity + " " + Code + (Exception == null ? "" : ": " + Exception.Message);
		}
	}

	public static class NullDefault
	{
		/// <summary>The int that stands for "no value".</summary>
		public const int IntDefault = int.MinValue;
	}
}

namespace Welririx.Foundation.Exceptions
{
	public class ApplicationException : System.ApplicationException
	{
	}
}

namespace Welririx.Foundation
{
	using Welririx.Core;

	public static class ServerApplication
	{
		public static class Strings
		{
			/// <summary>
			/// Reads the string named name from the resource file resourceFile (such as
			/// "Welririx.Inventory.resx") of the component's assembly.
			/// </summary>
			public static Result LoadLocalString(ref string text, object component, string name, string resourceFile)
			{
				string value = null;
				Exception error = null;
				try
				{
					value = new ResourceManager(Path.GetFileNameWithoutExtension(resourceFile), component.GetType().Assembly).GetString(name);
				}
				catch (MissingManifestResourceException e)
				{
					error = e;
				}
				if (value == null)
					return new Result(1, ResultSeverity.Error, error ?? new MissingManifestResourceException(name + " is not in " + resourceFile));
				text = value;
				return Result.Success;
			}
		}
	}
}
