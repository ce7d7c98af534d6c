/*
 * IStructureModel is the shared result type exposing SourceString; StructureModel casts its
 * constructor argument to IDataModel, so other types throw InvalidCastException.
 */
using System;

namespace DataParse
{
    [Serializable]
    public class StructureModel :IStructureModel
    {
        public IDataModel sourceData;
        public string SourceString { get; set; }

        public StructureModel(object FolderStructure)
        {
            this.sourceData = (IDataModel)FolderStructure;
        }
    }

    public interface IStructureModel
    {
        String SourceString { get; set; }
    }
}
