/*
 * Support types for converting managed values to native form under a context. A marshal_context
 * keeps a list of cleanup objects and, when disposed, disposes each one in list order.
 * NativeUniString copies a managed string into unmanaged UTF-16 memory and writes its address to a
 * pointer the caller supplies. NativeBuffer deletes a native byte array when it is disposed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    internal class context_node_base
    {
        public context_node_base()
        {
        }

        /// <summary>
        /// Static and shared by every node, initialized to true.
        /// </summary>
        public static bool _Needs_Context = true;
    }

    internal class marshal_context : IDisposable
    {
        /// <summary>
        /// Objects that are not IDisposable stay in the list but are skipped by CleanUp.
        /// </summary>
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

        public marshal_context()
        {
        }

        private void CleanUp()
        {
            foreach (object item in _clean_up_list)
            {
                IDisposable disposable = item as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // No finalizer is declared, so cleanup happens only through an explicit Dispose.
            if (disposing)
            {
                CleanUp();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal unsafe class NativeBuffer : context_node_base, IDisposable
    {
        private sbyte* _ptr;

        ~NativeBuffer()
        {
            Dispose(false);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            NativeMethods.DeleteArray(_ptr);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal unsafe class NativeUniString : context_node_base, IDisposable
    {
        private IntPtr _ip;

        public NativeUniString(char** _to_object, string _from_object)
        {
            // Allocates a null-terminated UTF-16 copy on the unmanaged heap; a null string yields
            // IntPtr.Zero, which Release then skips.
            IntPtr ip = Marshal.StringToHGlobalUni(_from_object);
            _ip = ip;
            *_to_object = (char*)_ip.ToPointer();
        }

        ~NativeUniString()
        {
            Dispose(false);
        }

        private void Release()
        {
            // Zeroing the handle after freeing it makes a second Release do nothing.
            if (_ip != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_ip);
                _ip = IntPtr.Zero;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            Release();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
