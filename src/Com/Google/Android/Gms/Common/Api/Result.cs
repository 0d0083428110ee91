/*
 * Defines the contract for an operation outcome that reports its Status through getStatus.
 */
namespace Com.Google.Android.Gms.Common.Api {
	public interface Result {
		Status getStatus();
	}
}
