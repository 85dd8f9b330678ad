using System;
using System.Collections;

namespace GALVETIX.Common.Utils
{
   /// <summary>
   /// Gets an enumerator that is isolated from changes to the underlying collection
   /// </summary>
   public class IterIsolate : IEnumerable
   {
      private IEnumerable enumerable;
      public IterIsolate( IEnumerable enumerable )
      {
         this.enumerable = enumerable;
      }

      public IEnumerator GetEnumerator()
      {
         return new IterIsolateEnumerator( enumerable.GetEnumerator() );
      }

      internal class IterIsolateEnumerator : IEnumerator
      {
         private ArrayList items = new ArrayList();
         private int currentItem;
         internal IterIsolateEnumerator( IEnumerator enumerator )
         {
            // Read all the items from the specified enumerator and save them in
            // a local ArrayList, which we manage from now on.
            while ( enumerator.MoveNext() )
               items.Add( enumerator.Current );

            // If the original enumerator is IDisposable, dispose of it now
            IDisposable disposable = enumerator as IDisposable;
            if ( disposable != null )
               disposable.Dispose();

            // Initialize our enumerator
            currentItem = -1;
         }

         // Implement the members of the IEnumeratorInterface
         public void Reset()
         {
            currentItem = -1;
         }

         public bool MoveNext()
         {
            if ( ++currentItem == items.Count )
               return false;
            return true;
         }

         public Object Current
         {
            get
            {
               return items[currentItem];
            }
         }
      }
   }
}
