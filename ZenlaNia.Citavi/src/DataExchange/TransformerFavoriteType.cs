/*
 * Bit flags marking which kinds a transformer favourite belongs to; no member is 0, so an empty
 * set has no name.
 */
using System;

namespace ZenlaNia.Citavi.DataExchange
{
    [Flags]
    public enum TransformerFavoriteType
    {
        Export = 1 << 0,
        Application = 1 << 1,
        Online = 1 << 2,
        Text = 1 << 3,
        Online_Isbn = 1 << 4,
        Online_Location = 1 << 5,
        Bibliography = 1 << 6,
        FindAuto = 1 << 7
    }
}
