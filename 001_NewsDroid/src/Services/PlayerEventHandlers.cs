/*
 * Declares four player event delegate types; each takes a sender and plain EventArgs, so handlers
 * receive no event-specific data.
 */
using Android.Content;
using Android.OS;
using System;
using News.Data;
using News.Models;
using Plugin.CurrentActivity;
using Xamarin.Forms;

namespace News.Droid.Services
{
    public delegate void BufferingEventHandler(object sender, EventArgs e);

    public delegate void CoverReloadedEventHandler(object sender, EventArgs e);

    public delegate void PlayingEventHandler(object sender, EventArgs e);

    public delegate void StatusChangedEventHandler(object sender, EventArgs e);
}
