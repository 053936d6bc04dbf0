/*
 * Extends the FlexRay frame contract with an importer-side comment, a cyclic flag and a method
 * that moves a signal into another frame.
 */
namespace CALVETIX.Acquisition.Model
{
    public interface IFlexRayFrameImporter : IFlexRayFrame
    {
        string Comment { 
            get; 
            set; 
        }

       bool Cyclic { 
            get; 
            set; 
        }

        void MoveSignalToFrame(IFlexRaySignal flexRaySignal, IFlexRayFrame destinationFrame);
    }
}
