/*
 * Declares sequence list access as a disposable command: a SequenceListModels property and two
 * GetSequenceList overloads, one of which takes a settingExec flag.
 */
using System.Collections.ObjectModel;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// Interface of Sequence List.
    /// </summary>
    public interface ISequenceList : ICommand
    {
        Collection<SequenceListModel> SequenceListModels { get; }

        int GetSequenceList(out Collection<SequenceListModel> sequenceListData, bool settingExec);

        int GetSequenceList(out Collection<SequenceListModel> sequenceListData);
    }
}
