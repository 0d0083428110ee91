/*
 * Generic callback that receives a finished result, whose Result constraint guarantees getStatus
 * is available on it.
 */
namespace Com.Google.Android.Gms.Common.Api {
	public interface ResultCallback<R> where R : Result {
		void onResult (R arg_Result_1);
	}
}
