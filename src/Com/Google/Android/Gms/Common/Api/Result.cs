/*
 * Result exposes a Status, and ResultCallback<R> receives one such result, with R constrained to
 * Result.
 */
namespace Com.Google.Android.Gms.Common.Api {

    public interface Result {
        Com.Google.Android.Gms.Common.Api.Status getStatus();
    }

    public interface ResultCallback<R> where R : Com.Google.Android.Gms.Common.Api.Result {
        void onResult(R arg_Result_1);
    }

}
