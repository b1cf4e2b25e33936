using SellaVia.Common;
using SellaVia.Data;
using System.Runtime.Serialization;

namespace MITALOR.Contracts
{
    public interface IDataElementService : IService, IDataSelectedElementHandling, ISerializable
    {
        /// <summary>
        /// Swaps a structure element for another in place, keeping its position in the tree.
        /// </summary>
        void ReplaceDataElement(StructureElement oldElement, StructureElement newElement);


        void Add(StructureElement element);


        /// <summary>
        /// Tells whether the element is in the tree below Root.
        /// </summary>
        bool Constains(DataElement element);


        /// <summary>
        /// Gibt das Strukturelement zurück, das eine Komponentenelement enthält
        /// </summary>
        /// <param name="element">Component element</param>
        StructureElement GetCurrentComponentElement(DataElement element);


        /// <summary>
        /// Root of the structure tree that the add and replace operations work on.
        /// </summary>
        StructureData Root { get; }

    }

}
