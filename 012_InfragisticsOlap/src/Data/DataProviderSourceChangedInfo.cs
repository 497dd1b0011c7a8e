/*
 * Pairs an original result with a state object only derived classes set.
 */
namespace Infragistics.Olap.Data
{
	public class DataProviderSourceChangedInfo
	{
		public IResult OriginalResult { get; set; }

		public object UserState { get; protected set; }
	}
}
