/*
 * Declares callback types for ad state changes, banner string values and empty banners.
 */
using System;
using Util;
using Analytics;

namespace Adman
{
    public delegate void StateChangedDelegate(AdmanState state);
    public delegate void BannerStringDelegate(String val);
    public delegate void BannerEmptyDelegate();
    
}
