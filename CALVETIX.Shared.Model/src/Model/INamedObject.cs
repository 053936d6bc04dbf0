namespace CALVETIX.Shared.Model
{
  public interface  INamedObject {
    /// <summary>
    /// gets/ sets the name of a parameter server object
    /// </summary>
    string Name  { 
			 get; 
			 set; 
		 }
  }
}
