namespace Garterel
{
    public interface CH_I_HTM
    {
       string  To_HTM();
    }
   
}
