/*
 * Plain holder of five public, mutable, independently typed fields; UpdateConstant uses it to keep
 * one row of config URLs per mode.
 */
namespace GameUpdate
{
    public class Tuple5<T1, T2, T3, T4, T5>
    {
        public T1 First;
        public T2 Second;
        public T3 Third;
        public T4 Fourth;
        public T5 Fifth;

        public Tuple5(T1 t1, T2 t2, T3 t3, T4 t4, T5 t5)
        {
            this.First = t1;
            this.Second = t2;
            this.Third = t3;
            this.Fourth = t4;
            this.Fifth = t5;
        }
    }
}
