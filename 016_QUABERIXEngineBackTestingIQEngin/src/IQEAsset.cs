/*
 * Exposes the four string properties of an asset to Python under snake_case names; each override
 * only forwards to the base Asset property, so the values live in Asset.
 */
using QUABERIX.Core.Python;
using System;

namespace QUABERIX.Engine.BackTesting.IQEngine
{
    public class IQEAsset : Asset
    {
        [PyProperty("symbol")]
        public override string Symbol { get => base.Symbol; set => base.Symbol = value; }
        [PyProperty("name")]
        public override string Name { get => base.Name; set => base.Name = value; }
        [PyProperty("exchange")]
        public override string Exchange { get => base.Exchange; set => base.Exchange = value; }
        [PyProperty("type")]
        public override string Type { get => base.Type; set => base.Type = value; }
    }
}
