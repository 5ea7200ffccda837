using System.Collections.Generic;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// Interface of Extration Audio.
    /// </summary>
    public interface IExtractionAudioInfo : ICommand
    {
        /// <summary>
        /// Get Extration Audio.
        /// </summary>
        /// <param name="exAudioInfo">exAudioInfo.</param>
        int GetExtractionAudioInfo(out Dictionary<int, Dictionary<int, ExtractionAudioModel>> exAudioInfo);

        /// <summary>
        /// Set Extration Audio.
        /// </summary>
        /// <param name="exAudioInfo">exAudioInfo.</param>
        int SetExtractionAudioInfo(Dictionary<int, Dictionary<int, ExtractionAudioModel>> exAudioInfo);
        
    }
}
