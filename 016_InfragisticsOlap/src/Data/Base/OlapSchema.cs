/*
 * Keeps the cubes of a schema in one private list; the public Cubes collection is built over that
 * list in the constructor, and internal code reaches the list itself through CubesCollection.
 */
using System.Collections.Generic;

namespace Infragistics.Olap.Data.Base
{
    /// <summary>
    /// The cubes a data provider offers.
    /// </summary>
    public class OlapSchema : ISchema
    {
        private readonly List<ICube> _cubes = new List<ICube>();

        public OlapSchema()
        {
            this.Cubes = new OlapElementCollection<ICube>(this._cubes);
        }

        public OlapElementCollection<ICube> Cubes { get; private set; }

        internal List<ICube> CubesCollection
        {
            get { return this._cubes; }
        }
    }
}
