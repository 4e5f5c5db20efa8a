/*
 * Wraps a TritonService so clients binding through OnBind can get the instance back.
 */
using Android.OS;

namespace News.Droid.Services
{
	public class TritonServiceBinder : Binder
	{
		TritonService _service;

		public TritonServiceBinder (TritonService service)
		{
			this._service = service;
		}

		public TritonService GetMediaPlayerService ()
		{
			return _service;
		}	
	}
}
