public class PopUpdate : PopManager
{
}
