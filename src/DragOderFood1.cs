/// <summary>
/// A finished dish or drink of the second restaurant.
/// </summary>
public class DragOderFood1 : DragOderFood {
}
