/*
 * Exposes a keyed collection of CalriLixElement entries for the .NET configuration system, where
 * the configuration can add, remove and clear entries. The configuration system calls
 * CreateNewElement to build each entry it reads and GetElementKey to index it by its Key property.
 * The public methods pass through to the base collection's keyed and positional storage.
 */
using System;
using System.Configuration;

namespace CalriLix.Cobramon
{
   [ConfigurationCollection(typeof(CalriLixElement),
       CollectionType = ConfigurationElementCollectionType.AddRemoveClearMap)]

  
   public class CalriLixElementCollection : ConfigurationElementCollection
   {
       new public CalriLixElement this[string key]
       {
           get
           {
               CalriLixElement result =(CalriLixElement)BaseGet(key);
               return result;
           }
       }

       public CalriLixElement this[int index]
       {
           get { return  (CalriLixElement) BaseGet(index); }
           // An existing element at this index is removed first, so assigning replaces it instead
           // of pushing it along.
           set
           {
               if (BaseGet(index) != null)
               {
                 BaseRemoveAt(index);
               }
               BaseAdd(index, value);
           }
       }

       public void RemoveAll()
       { 
           // Removing from the end keeps the remaining indices valid; with Count 3 it removes
           // index 2, then 1, then 0.
           for (int index=Count; index>0; index--)
               RemoveAt(index-1);
       }

       public void Add(CalriLixElement thing)
       {
            BaseAdd(thing);
       }

        public void Add(string key, string name)
        {
            // Passing false lets an element with the same key be replaced instead of throwing.
            BaseAdd(new CalriLixElement (key, name),false);
        }

       public void Remove(CalriLixElement thing)
       {
            BaseRemove(GetElementKey(thing));
       }

        public void Remove(string key)
        {
            BaseRemove(key);
        }
        public void Clear()
        {
            BaseClear();
        }

        public void RemoveAt(int index)
        {
            BaseRemoveAt(index);
        }

        public string GetKey(int index)
        {
            string result = (string)BaseGetKey(index);
            return result;
        }

        protected override ConfigurationElement CreateNewElement()
        {
            ConfigurationElement result = new CalriLixElement();
            return result;
        }

       protected override Object GetElementKey(ConfigurationElement element)
       {
           // Entries with equal Key values map to the same slot in the collection.
           Object result = ((CalriLixElement)element).Key;
           return result;
       }


   }
}
