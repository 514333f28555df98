using System;
using PDS.Geo.Core;

namespace ip;

/// <summary>
/// A band-sequential image of more than 4 bands: its first three bands make the RGB image, as in
/// PdsRaw4BandImg, while Bands gives the label's band count.
/// </summary>
[Serializable]
public class PdsRawNBandImg : PdsRaw4BandImg
{
    private readonly int _labelBands;

    public PdsRawNBandImg(PDSGeoLabelSimple inLabel) : base(inLabel) => _labelBands = inLabel.IMAGE_BANDS_INT.Value;

    public PdsRawNBandImg(PDSGeoLabel4Simple inLabel) : base(inLabel) => _labelBands = inLabel.IMAGE_BANDS_INT.Value;

    public override int Bands => _labelBands;
}
