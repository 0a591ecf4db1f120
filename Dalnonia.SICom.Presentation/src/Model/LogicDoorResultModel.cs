/*
 * Pairs an operation with a sub-operation and stores the sum of their two Values as its own Value.
 */
namespace Dalnonia.SICom.Presentation.Model
{
    public class LogicDoorResultModel
    {
        public LogicDoorResultModel(LogicDoorModel operation, LogicDoorModel subOperation)
        {
            Operation = operation;
            SubOperation = subOperation;
            // The sum is computed once here and is not recomputed if either model changes later.
            Value = operation.Value + subOperation.Value;
        }

        public int Value { get; private set; }
        public LogicDoorModel Operation { get; private set; }
        public LogicDoorModel SubOperation { get; private set; }
    }
}
